// Stand-in for Android.Graphics.Drawables: what an image view or background shows.
namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        /// <summary>Where it came from, as the device's screen names it (e.g. @drawable/flag_ie).</summary>
        public string Source { get; set; }
        public override string ToString() => Source ?? base.ToString();
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) : this(bitmap) { }
        public Bitmap Bitmap { get; }
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color) { Source = color.ToString(); }
    }
}
