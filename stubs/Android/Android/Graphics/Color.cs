// Stand-in for Android.Graphics value types: Color, Point, Rect.
namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        /// <summary>
        /// Color names such as red, which Android accepts, fail here with a FormatException.
        /// </summary>
        public static Color ParseColor(string s) { var v = System.Convert.ToUInt32(s.TrimStart('#'), 16); return new Color((int)(s.Length <= 7 ? v | 0xFF000000 : v)); }
        public override string ToString() => "#" + ((uint)argb).ToString("X8");
    }

    public class Point : Java.Lang.Object { public int X, Y; }

    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public override string ToString() => $"Rect({Left}, {Top} - {Right}, {Bottom})";
    }

}
