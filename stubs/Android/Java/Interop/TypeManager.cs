// Stand-in for Xamarin.Android's Java.Interop.TypeManager: Java class names to managed types, per registered package.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    public static class TypeManager
    {
        static readonly Dictionary<string, List<Converter<string, Type>>> packageLookups = new Dictionary<string, List<Converter<string, Type>>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (packageLookups)
                for (int i = 0; i < packages.Length; i++)
                {
                    if (!packageLookups.TryGetValue(packages[i], out var list))
                        packageLookups[packages[i]] = list = new List<Converter<string, Type>>();
                    if (!list.Contains(lookups[i]))
                        list.Add(lookups[i]);
                }
        }

        // Entries read "java/name:Managed.Type"; a nested managed type is written with '/'.
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var mapping in mappings)
                if (mapping.Length > javaType.Length && mapping[javaType.Length] == ':' && mapping.StartsWith(javaType, StringComparison.Ordinal))
                    return mapping.Substring(javaType.Length + 1).Replace('/', '+');
            return null;
        }

        /// <summary>
        /// Only lookups registered for the class's package are tried; Xamarin.Android first
        /// consults its built-in type map, so many classes that resolve there give null here.
        /// </summary>
        public static Type GetJavaToManagedType(string javaClass)
        {
            int slash = javaClass.LastIndexOf('/');
            Converter<string, Type>[] lookups;
            lock (packageLookups)
                lookups = packageLookups.TryGetValue(slash < 0 ? "" : javaClass.Substring(0, slash), out var list) ? list.ToArray() : Array.Empty<Converter<string, Type>>();
            foreach (var lookup in lookups)
                if (lookup(javaClass) is Type type)
                    return type;
            return null;
        }
    }
}
