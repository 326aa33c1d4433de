// Stand-in for Android.Graphics.Bitmap and BitmapFactory, handed on to SkiaSharp.
using System;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        public Bitmap(SKBitmap bitmap) { SKBitmap = bitmap ?? throw new ArgumentNullException(nameof(bitmap)); }

        /// <summary>The SkiaSharp bitmap this one wraps (for the other stand-ins).</summary>
        public SKBitmap SKBitmap { get; }
        public int Width => SKBitmap.Width;
        public int Height => SKBitmap.Height;

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height)
        {
            if (x < 0 || y < 0 || width <= 0 || height <= 0 || x + width > source.Width || y + height > source.Height)
                throw new Java.Lang.IllegalArgumentException($"x + width must be <= bitmap.width() ({x}+{width} of {source.Width}, {y}+{height} of {source.Height})");
            var dst = new SKBitmap(width, height);
            source.SKBitmap.ExtractSubset(dst, new SKRectI(x, y, x + width, y + height));
            return new Bitmap(dst.Copy());
        }
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap(src.SKBitmap.Resize(new SKImageInfo(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : default));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using var data = SKBitmap.Encode(SKEncodedImageFormat.Jpeg, quality);
            if (data == null) return false;
            data.SaveTo(stream);
            return true;
        }
        protected override void Dispose(bool disposing) { }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            public static readonly CompressFormat Jpeg = new CompressFormat();
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object { public Bitmap.Config InPreferredConfig; }

        static Bitmap Decode(SKCodec codec)
        {
            using (codec) return codec == null ? null : SKBitmap.Decode(codec) is SKBitmap bm ? new Bitmap(bm) : null;
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);
        /// <summary>
        /// The options are ignored, so InPreferredConfig has no effect here, unlike Android, which
        /// decodes into the asked-for config.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, Options opts) => File.Exists(pathName) ? Decode(SKCodec.Create(pathName)) : null;
        public static Bitmap DecodeStream(Stream stream)
        {
            if (stream == null) return null;
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            ms.Position = 0;
            return Decode(SKCodec.Create(ms));
        }
    }

    public enum TypefaceStyle { Bold = 1 }

    public class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Default = new Typeface(), DefaultBold = new Typeface();
    }
}
