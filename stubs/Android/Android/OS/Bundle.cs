// Stand-in for Android.OS.Bundle: a typed key/value map.
using System.Collections.Generic;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

        public ICollection<string> KeySet() => Map.Keys;
        public Java.Lang.Object Get(string key) => Map.TryGetValue(key, out var v) ? v as Java.Lang.Object ?? Java.Lang.Object.Box(v) : null;
        internal T Read<T>(string key, T def) => Map.TryGetValue(key, out var v) && v is T t ? t : def;
        public void PutString(string key, string v) => Map[key] = v;
    }

    public enum BuildVersionCodes { O = 26, R = 30 }
}
