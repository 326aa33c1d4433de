// Stand-in for Android.Views.View and ViewGroup: the view tree the device shows and the console drives.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context) { Context = context; }
        /// <summary>
        /// The attribute set is ignored, unlike Android, which reads the view's XML attributes from
        /// it.
        /// </summary>
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public Context Context { get; }
        public int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool Selected { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        /// <summary>
        /// Each read gives a new Binder and never null, unlike Android, which gives null while the
        /// view is not attached to a window.
        /// </summary>
        public Android.OS.IBinder WindowToken => new Android.OS.Binder();

        EventHandler click;
        /// <summary>Adding a handler makes the view clickable, as setOnClickListener does.</summary>
        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }

        public virtual bool PerformClick()
        {
            click?.Invoke(this, EventArgs.Empty);
            return click != null;
        }

        public void SetBackgroundResource(int resId) => Background = Context.Resources.GetDrawable(resId);
        public void SetBackgroundColor(Android.Graphics.Color color) => Background = new ColorDrawable(color);
        public bool ClipToOutline { get; set; }
        public void SetMinimumHeight(int minHeight) { }
        public void SetMinimumWidth(int minWidth) { }
        public View FindViewWithTag(Java.Lang.Object tag) => Find(v => Equals(v.Tag, tag));
        public void StartAnimation(Android.Views.Animations.Animation animation) { }
        public void ClearAnimation() { }
        public bool Post(Action action) { Context.Dev.Ui.Post(action); return true; }

        public T FindViewById<T>(int id) where T : View => Context.Dev.FindView<T>(this, id, this);
        public View FindViewById(int id) => FindViewById<View>(id);
        internal View Find(int id) => Find(v => v.Id == id);
        internal virtual View Find(Predicate<View> match) => match(this) ? this : null;

        /// <summary>The text the device's screen shows for this view (null: nothing of its own).</summary>
        protected internal virtual string Describe() => null;
        internal virtual IEnumerable<View> Children => Array.Empty<View>();
    }

    public interface IViewParent { }

    public class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null) throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            if (index < 0) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }

        internal override View Find(Predicate<View> match)
        {
            if (match(this)) return this;
            foreach (var c in Children) { var v = c.Find(match); if (v != null) return v; }
            return null;
        }
        internal override IEnumerable<View> Children => children;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin, RightMargin;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => context.Dev.Inflate(context, resource, root, attachToRoot);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
    }

    public interface IWindowManager { Display DefaultDisplay { get; } }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// This always fills in the fixed 1080x1920 phone at density 3 from SetToDefaults, whatever
        /// the device.
        /// </summary>
        public void GetMetrics(DisplayMetrics outMetrics) => outMetrics.SetToDefaults();
        public void GetSize(Android.Graphics.Point size) { size.X = DisplayMetrics.Phone.WidthPixels; size.Y = DisplayMetrics.Phone.HeightPixels; }
    }

    public class Window : Java.Lang.Object
    {
        class Manager : Java.Lang.Object, IWindowManager { public Display DefaultDisplay { get; } = new Display(); }
        public IWindowManager WindowManager { get; } = new Manager();
        public void AddFlags(WindowManagerFlags flags) { }
    }

    [Flags] public enum WindowManagerFlags { KeepScreenOn = 128 }
}

namespace Android.OS
{
    public interface IBinder { }
    public class Binder : Java.Lang.Object, IBinder { }
}
