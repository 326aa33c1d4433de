// The device's reader of the app's resources: ids through the Resource class, files under <appdir>/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace AndroidDevice
{
    public class AppResources
    {
        static readonly Dictionary<string, string> Kinds = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Animator"] = "animator", ["Array"] = "array", ["Attribute"] = "attr", ["Boolean"] = "bool", ["Color"] = "color",
            ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Font"] = "font", ["Id"] = "id", ["Integer"] = "integer", ["Layout"] = "layout",
            ["Menu"] = "menu", ["Mipmap"] = "mipmap", ["Raw"] = "raw", ["String"] = "string", ["Style"] = "style", ["Xml"] = "xml",
        };
        readonly Dictionary<(string, int), string> names = new Dictionary<(string, int), string>();
        readonly Dictionary<(string, string), int> ids = new Dictionary<(string, string), int>();
        readonly Dictionary<(string, string), XElement> values = new Dictionary<(string, string), XElement>();
        int nextId = 0x7f990000;

        public AppResources(Assembly app)
        {
            Folder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
            var designer = app.GetCustomAttribute<Android.Runtime.ResourceDesignerAttribute>();
            var type = designer == null ? null : app.GetType(designer.FullName);
            if (type == null) throw new InvalidOperationException($"{app.GetName().Name} names no Resource class through [assembly: ResourceDesigner].");
            Read(type, null);
            Read(typeof(Android.Resource), "android:");
            // Only the unqualified values folder is read, so strings in folders such as values-fr
            // never replace the defaults. Android picks those folders by locale and configuration.
            foreach (var f in Directory.Exists(Path.Combine(Folder, "values")) ? Directory.GetFiles(Path.Combine(Folder, "values"), "*.xml") : new string[0])
                foreach (var e in XElement.Load(f).Elements())
                    values[(e.Name.LocalName == "string-array" ? "array" : e.Name.LocalName, (string)e.Attribute("name"))] = e;
        }

        void Read(Type designer, string prefix)
        {
            foreach (var nested in designer.GetNestedTypes())
                if (Kinds.TryGetValue(nested.Name, out var kind))
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)f.GetValue(null);
                        var name = prefix + (prefix == null ? f.Name : f.Name.ToLowerInvariant());
                        names.TryAdd((kind, id), name);
                        ids.TryAdd((kind, name), id);
                    }
        }

        public string Folder { get; }

        public string NameOf(int id, string kind) => names.TryGetValue((kind, id), out var n) ? n : null;
        public int IdOf(string kind, string name) => ids.TryGetValue((kind, name), out var id) ? id : 0;

        /// <summary>The id of an "@+id/x", "@id/x" or "@android:id/x" reference; a new id for one the Resource class lacks.</summary>
        public int IdFor(string reference)
        {
            var (kind, name) = Split(reference);
            var id = IdOf(kind, name);
            if (id != 0) return id;
            id = nextId++;
            names[(kind, id)] = name; ids[(kind, name)] = id;
            return id;
        }

        static (string, string) Split(string reference)
        {
            var r = reference.TrimStart('@').Replace("+", "");
            var android = r.StartsWith("android:");
            if (android) r = r.Substring(8);
            var i = r.IndexOf('/');
            return (r.Substring(0, i), (android ? "android:" : "") + r.Substring(i + 1));
        }

        NotFoundFail Missing(string what) => new NotFoundFail(what);
        class NotFoundFail : Resources.NotFoundException { public NotFoundFail(string m) : base(m) { } }

        public string Name(int id, string kind) => NameOf(id, kind) ?? throw Missing($"{kind} resource #0x{id:x} is not in the app's Resource class");

        /// <summary>Resolves "@string/x" (and other @kind/name values) to their text; a literal stays as it is.</summary>
        public string Text(string value)
        {
            if (value == null || !value.StartsWith("@string/") && !value.StartsWith("@android:string/")) return value?.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
            var (kind, name) = Split(value);
            return values.TryGetValue((kind, name), out var e) ? Text(e.Value) : throw Missing($"{value} is not in Resources/values");
        }

        public string GetString(int id) => Text("@string/" + Name(id, "string"));

        public string File(string kind, string name, bool required = true)
        {
            // The first folder whose name starts with the kind is used, shortest name first, so
            // "drawable" is searched before "drawable-hdpi". Android instead picks the qualified
            // folder that best matches the device's configuration.
            foreach (var dir in Directory.Exists(Folder) ? Directory.GetDirectories(Folder, kind + "*").OrderBy(d => d.Length) : Enumerable.Empty<string>())
                foreach (var f in Directory.GetFiles(dir, name + ".*"))
                    if (Path.GetFileName(f).Split('.')[0] == name) return f;
            return required ? throw Missing($"Resources/{kind}/{name} is missing") : null;
        }

        public XElement Xml(string kind, int id) => XElement.Load(File(kind, Name(id, kind)), LoadOptions.SetLineInfo);

        public Drawable GetDrawable(int id)
        {
            var kind = NameOf(id, "drawable") != null ? "drawable" : "mipmap";
            var name = Name(id, kind);
            var f = File(kind, name);
            // An XML drawable becomes a bare Drawable in this stub. Android instead inflates it
            // into the shape, selector, vector or other drawable that the XML describes.
            Drawable d = f.EndsWith(".xml") ? new Drawable() : new BitmapDrawable(BitmapFactory.DecodeFile(f) ?? throw Missing($"{f} is not an image"));
            d.Source = $"@{kind}/{name}";
            return d;
        }
    }
}
