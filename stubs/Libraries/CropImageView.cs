// Stand-in for Com.Theartofdev.Edmodo.Cropper (Android Image Cropper binding): CropImageView loads an image and crops it at a fixed ratio.
using System;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using SkiaSharp;

namespace Com.Theartofdev.Edmodo.Cropper
{
    [Register("com/theartofdev/edmodo/cropper/CropImageView")]
    public class CropImageView : FrameLayout
    {
        Bitmap bitmap;
        string shown;
        int aspectX = 1, aspectY = 1;
        bool fixedAspectRatio;

        public CropImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<SetImageUriCompleteEventArgs> SetImageUriComplete;
        public event EventHandler<CropImageCompleteEventArgs> CropImageComplete;

        /// <summary>The loaded image's rectangle in its stored pixels (null before an image is loaded).</summary>
        public Rect WholeImageRect => bitmap == null ? null : new Rect(0, 0, bitmap.Width, bitmap.Height);
        /// <summary>The rotation the image's EXIF orientation asks for.</summary>
        public int RotatedDegrees { get; private set; }

        public void SetAspectRatio(int aspectRatioX, int aspectRatioY)
        {
            if (aspectRatioX <= 0 || aspectRatioY <= 0) throw new Java.Lang.IllegalArgumentException("Cannot set aspect ratio value to a number less than or equal to 0.");
            aspectX = aspectRatioX; aspectY = aspectRatioY;
            fixedAspectRatio = true;
        }

        public void SetFixedAspectRatio(bool fixedAspectRatio) => this.fixedAspectRatio = fixedAspectRatio;

        /// <summary>Decodes the image off the UI thread, then shows it and raises SetImageUriComplete on the UI thread.</summary>
        public void SetImageUriAsync(Android.Net.Uri uri)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Bitmap loaded = null; int degrees = 0;
                try
                {
                    using var stream = Context.ContentResolver.OpenInputStream(uri);
                    using var data = SKData.Create(stream);
                    using var codec = SKCodec.Create(data) ?? throw new Java.IO.IOException("Failed to decode image " + uri);
                    degrees = codec.EncodedOrigin switch { SKEncodedOrigin.RightTop => 90, SKEncodedOrigin.BottomRight => 180, SKEncodedOrigin.LeftBottom => 270, _ => 0 };
                    loaded = new Bitmap(SKBitmap.Decode(codec));
                }
                catch (Exception) { }
                Post(() =>
                {
                    if (loaded != null)
                    {
                        bitmap = loaded; RotatedDegrees = degrees;
                        shown = $"{uri} {loaded.Width}x{loaded.Height}";
                    }
                    // The handler gets only the view, whereas the library also passes the uri and
                    // any load error. Here a failed open or decode keeps the previous image and
                    // reports no error.
                    SetImageUriComplete?.Invoke(this, new SetImageUriCompleteEventArgs(this));
                });
            });
        }

        /// <summary>Crops the largest centred window of the set ratio (as the user sees the image, i.e. after its rotation) and raises CropImageComplete.</summary>
        public void GetCroppedImageAsync()
        {
            var source = bitmap;
            if (source == null) return;
            int degrees = RotatedDegrees, w = source.Width, h = source.Height;
            bool turned = degrees % 180 != 0, fixedRatio = fixedAspectRatio;
            int ratioX = turned ? aspectY : aspectX, ratioY = turned ? aspectX : aspectY;
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // The crop is always the largest centred window of the ratio, or the whole image
                // when no ratio is fixed, whereas the library crops the window the user has
                // dragged on screen.
                var crop = new Rect(0, 0, w, h);
                if (fixedRatio)
                {
                    var cw = (int)Math.Min(w, (long)h * ratioX / ratioY);
                    var ch = (int)Math.Min(h, (long)w * ratioY / ratioX);
                    crop = new Rect((w - cw) / 2, (h - ch) / 2, (w - cw) / 2 + cw, (h - ch) / 2 + ch);
                }
                var cropped = Rotate(Bitmap.CreateBitmap(source, crop.Left, crop.Top, crop.Width(), crop.Height()), degrees);
                Post(() => CropImageComplete?.Invoke(this, new CropImageCompleteEventArgs(this, new CropResult(cropped, crop, new Rect(0, 0, w, h)))));
            });
        }

        protected override string Describe() => bitmap == null ? "(no image)" : $"[{shown}]" + (fixedAspectRatio ? $" crop ratio {aspectX}:{aspectY}" : "");

        static Bitmap Rotate(Bitmap b, int degrees)
        {
            if (degrees == 0) return b;
            var turned = degrees % 180 != 0;
            var r = new SKBitmap(turned ? b.Height : b.Width, turned ? b.Width : b.Height);
            using (var canvas = new SKCanvas(r))
            {
                canvas.Translate(r.Width / 2f, r.Height / 2f);
                canvas.RotateDegrees(degrees);
                canvas.Translate(-b.Width / 2f, -b.Height / 2f);
                canvas.DrawBitmap(b.SKBitmap, 0, 0);
            }
            return new Bitmap(r);
        }

        public class CropResult : Java.Lang.Object
        {
            internal CropResult(Bitmap bitmap, Rect cropRect, Rect wholeImageRect) { Bitmap = bitmap; CropRect = cropRect; WholeImageRect = wholeImageRect; }
            /// <summary>The cropped image, turned as the user sees it.</summary>
            public Bitmap Bitmap { get; }
            /// <summary>The crop in the stored image's pixels.</summary>
            public Rect CropRect { get; }
            public Rect WholeImageRect { get; }
        }

        public class SetImageUriCompleteEventArgs : EventArgs
        {
            public SetImageUriCompleteEventArgs(CropImageView p0) { P0 = p0; }
            public CropImageView P0 { get; }
        }

        public class CropImageCompleteEventArgs : EventArgs
        {
            public CropImageCompleteEventArgs(CropImageView p0, CropResult p1) { P0 = p0; P1 = p1; }
            public CropImageView P0 { get; }
            public CropResult P1 { get; }
        }
    }
}
