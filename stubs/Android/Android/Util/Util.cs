// Stand-in for Android.Util: layout attributes, display metrics of the fixed phone.
using System;
using System.Collections.Generic;

namespace Android.Util
{
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        internal static readonly DisplayMetrics Phone = new DisplayMetrics();
        public DisplayMetrics() => SetToDefaults();
        public int WidthPixels, HeightPixels;
        public float Density;
        public void SetToDefaults() { WidthPixels = 1080; HeightPixels = 1920; Density = 3; }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class TypedValue
    {
        /// <summary>
        /// Sp is scaled by Density here, while Android scales it by ScaledDensity.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => unit == ComplexUnitType.Px ? value : value * metrics.Density;
    }

}
