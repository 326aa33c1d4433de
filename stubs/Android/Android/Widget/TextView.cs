// Stand-in for Android.Widget text and image views and the plain layouts.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Text { get => text; set => text = value ?? ""; }
        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        /// <summary>
        /// Color, size and typeface are ignored here, so the console shows text only.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetTextSize(ComplexUnitType unit, float size) { }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }

        protected internal override string Describe() => "\"" + Text.Replace("\n", "\\n") + "\"" + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " (hint: " + Hint + ")" : "");
    }

    public class EditText : TextView
    {
        /// <summary>
        /// Focusable stays false here, though Android's EditText is focusable.
        /// </summary>
        public EditText(Context context) : base(context) { Clickable = true; }
        public EditText(Context context, IAttributeSet attrs) : this(context) { }
        protected internal override string Describe() => (InputType & InputTypes.TextVariationPassword) != 0 && Text.Length > 0 ? "\"" + new string('•', Text.Length) + "\"" : base.Describe();
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { Clickable = true; }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public Drawable Drawable { get; private set; }
        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm) { Source = $"bitmap {bm.Width}x{bm.Height}" };
        public void SetImageResource(int resId) => Drawable = Context.Resources.GetDrawable(resId);
        public void SetScaleType(ScaleType type) { }
        public void SetMaxWidth(int maxWidth) { }
        public void SetMaxHeight(int maxHeight) { }
        protected internal override string Describe() => Drawable == null ? "(no image)" : "[" + Drawable + "]";

        public enum ScaleType { CenterCrop, FitCenter }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : this(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public new class LayoutParams : MarginLayoutParams { public LayoutParams(int w, int h) : base(w, h) { } }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int w, int h) : base(w, h) { }
            /// <summary>
            /// The rule is dropped, so these params keep no rules.
            /// </summary>
            public void AddRule(LayoutRules verb) { }
        }
    }

    public enum LayoutRules { CenterInParent = 13 }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public enum Orientation { Horizontal = 0, Vertical = 1 }
}


namespace Android.Text
{
    [System.Flags] public enum InputTypes { TextVariationPassword = 128 }

}
