// The device's layout inflater: builds views from the app's Resources/layout XML; also menus and animations.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidDevice
{
    public partial class Device
    {
        internal static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        Dictionary<string, Type> registeredViews;

        class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XElement e;
            public AttributeSet(XElement e) { this.e = e; }
            public string GetAttributeValue(string ns, string name) => (string)e.Attribute(XName.Get(name, ns));
        }

        internal View Inflate(Context context, int resource, ViewGroup root, bool attach)
        {
            var xml = App.Xml("layout", resource);
            var name = App.Name(resource, "layout");
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attach) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var c in xml.Elements()) Build(context, c, root, name);
                return root;
            }
            var view = Build(context, xml, null, name);
            // With a root and attach false, Android still has the root build the view's layout
            // params; this stub ignores the root then.
            if (root != null && attach) { root.AddView(view); return root; }
            return view;
        }

        View Build(Context context, XElement e, ViewGroup parent, string layout)
        {
            View view;
            if (e.Name.LocalName == "include")
            {
                // An included layout with a <merge> root throws here, as no view type is named
                // merge; Android adds its children to the parent.
                var inner = App.Xml("layout", App.IdOf("layout", App.Text((string)e.Attribute("layout")).Split('/').Last()));
                view = Build(context, inner, null, layout);
                Apply(view, e);
            }
            else
            {
                var type = ViewType(e.Name.LocalName == "view" ? (string)e.Attribute("class") : e.Name.LocalName)
                    ?? throw new InflateException($"Binary XML file {layout}.xml line #{((IXmlLineInfo)e).LineNumber}: Error inflating class {e.Name.LocalName}");
                var attrs = new AttributeSet(e);
                var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                // Android needs the (Context, IAttributeSet) constructor and fails without it;
                // this stub falls back to a Context-only one.
                view = (View)(ctor != null ? ctor.Invoke(new object[] { context, attrs }) : Activator.CreateInstance(type, context));
                Apply(view, e);
                if (view is ViewGroup g) foreach (var c in e.Elements()) Build(context, c, g, layout);
            }
            parent?.AddView(view);
            return view;
        }

        void Apply(View v, XElement e)
        {
            string a(string n) => App.Text((string)e.Attribute(A + n));
            if (a("id") is string id) v.Id = App.IdFor((string)e.Attribute(A + "id"));
            if (a("visibility") is string vis) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (a("enabled") is string en) v.Enabled = en == "true";
            if (a("clickable") is string cl) v.Clickable = cl == "true";
            if (a("tag") is string tag) v.Tag = tag;
            if (v is TextView t)
            {
                if (a("text") is string text) t.Text = text;
                if (a("hint") is string hint) t.Hint = hint;
                if (a("inputType") is string it && it.Contains("assword") || a("password") == "true") t.InputType |= InputTypes.TextVariationPassword;
            }
            if (v is ImageView iv && (string)e.Attribute(A + "src") is string src && src.StartsWith("@drawable/")) iv.SetImageResource(App.IdOf("drawable", src.Substring(10)));
            if ((string)e.Attribute(A + "background") is string bg && bg.StartsWith("@drawable/")) v.Background = Resources.GetDrawable(App.IdOf("drawable", bg.Substring(10)));
            if (v is LinearLayout ll) ll.Orientation = a("orientation") == "vertical" ? Orientation.Vertical : Orientation.Horizontal;
            if (v is GridView gv && int.TryParse(a("numColumns"), out var cols)) gv.NumColumns = cols;
        }

        Type ViewType(string name)
        {
            if (!name.Contains('.'))
                return typeof(View).Assembly.GetType("Android.Widget." + name) ?? typeof(View).Assembly.GetType("Android.Views." + name) ?? typeof(View).Assembly.GetType("Android.Webkit." + name);
            registeredViews ??= AppDomain.CurrentDomain.GetAssemblies().Where(x => !x.IsDynamic)
                .SelectMany(x => { try { return x.GetTypes(); } catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); } })
                .Where(t => typeof(View).IsAssignableFrom(t))
                .SelectMany(t => new[] { t.FullName.ToLowerInvariant(), t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name.Replace('/', '.') }.Where(n => n != null).Select(n => (n, t)))
                .GroupBy(p => p.n).ToDictionary(g => g.Key, g => g.First().t);
            return registeredViews.TryGetValue(name, out var found) || registeredViews.TryGetValue(name.ToLowerInvariant(), out found) ? found : null;
        }

        /// <summary>FindViewById: a view the tree lacks is an error on screen (and null, as on Android).</summary>
        internal T FindView<T>(View root, int id, object owner) where T : View
        {
            var v = root?.Find(id);
            if (v == null)
            {
                Error($"FindViewById({App.NameOf(id, "id") ?? "#0x" + id.ToString("x")}) found no view in {(root == null ? "an empty " + owner.GetType().Name + " (no content view set)" : owner.GetType().Name)}");
                return null;
            }
            return v as T ?? throw new InvalidCastException($"Unable to convert instance of type '{v.GetType().FullName}' to type '{typeof(T).FullName}'.");
        }

        internal IMenu InflateMenu(string reference)
        {
            var menu = new Menu();
            // Only id and title are read, and submenu items join one flat list; Android's
            // MenuInflater builds submenus, groups and icons.
            foreach (var item in App.Xml("menu", App.IdOf("menu", reference.Split('/').Last())).Descendants("item"))
                menu.Items.Add(new MenuItem(App.IdFor((string)item.Attribute(A + "id")), App.Text((string)item.Attribute(A + "title"))));
            return menu;
        }

        internal Android.Views.Animations.Animation LoadAnimation(int id)
        {
            // Android builds an Animation from this XML; here an empty one is returned.
            App.Xml("anim", id);
            return new Android.Views.Animations.Animation();
        }
    }
}

namespace Android.Views
{
    public class InflateException : Java.Lang.RuntimeException { public InflateException(string message) : base(message) { } }
}
