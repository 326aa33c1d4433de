// Stand-in for Square.Picasso (Xamarin binding): loads a drawable or a gallery image off the UI thread and sets it on an ImageView.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Square.Picasso
{
    public class Picasso : Java.Lang.Object
    {
        internal readonly Context Context;
        /// <summary>The latest request per view: a recycled row must not get an older request's image.</summary>
        internal static readonly ConditionalWeakTable<ImageView, RequestCreator> Targets = new ConditionalWeakTable<ImageView, RequestCreator>();

        Picasso(Context context) { Context = context; }

        public static Picasso With(Context context) => new Picasso(context);

        public RequestCreator Load(int resourceId) => resourceId != 0 ? new RequestCreator(this, resourceId, null) : throw new Java.Lang.IllegalArgumentException("Resource ID must not be zero.");

        public RequestCreator Load(string path) => path == null || path.Trim().Length > 0 ? new RequestCreator(this, 0, path) : throw new Java.Lang.IllegalArgumentException("Path must not be empty.");
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly Picasso picasso;
        readonly int resourceId;
        readonly string path;
        int width, height;

        internal RequestCreator(Picasso picasso, int resourceId, string path) { this.picasso = picasso; this.resourceId = resourceId; this.path = path; }

        public RequestCreator Resize(int targetWidth, int targetHeight)
        {
            if (targetWidth < 0 || targetHeight < 0 || targetWidth == 0 && targetHeight == 0) throw new Java.Lang.IllegalArgumentException("Width and height must be positive.");
            width = targetWidth; height = targetHeight;
            return this;
        }

        public void Into(ImageView target)
        {
            Picasso.Targets.AddOrUpdate(target, this);
            if (resourceId == 0 && path == null) { target.SetImageDrawable(null); return; }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                Drawable image;
                try { image = Decode(); }
                catch (Exception e) { Console.WriteLine($"Picasso: failed to load {path ?? "resource " + resourceId}: {e.Message}"); return; }
                target.Post(() => { if (Picasso.Targets.TryGetValue(target, out var latest) && latest == this) target.SetImageDrawable(image); });
            });
        }

        Drawable Decode()
        {
            var resources = picasso.Context.Resources;
            Drawable d;
            string source;
            if (resourceId != 0)
            {
                d = resources.GetDrawable(resourceId);
                source = d.Source;
            }
            else
            {
                var uri = Android.Net.Uri.Parse(path);
                using var s = uri.Scheme == null ? System.IO.File.OpenRead(path) : picasso.Context.ContentResolver.OpenInputStream(uri);
                d = new BitmapDrawable(BitmapFactory.DecodeStream(s) ?? throw new Java.IO.IOException("Failed to decode stream."));
                source = path;
            }
            if (d is BitmapDrawable b && (width > 0 || height > 0))
            {
                var w = width > 0 ? width : b.Bitmap.Width * height / b.Bitmap.Height;
                var h = height > 0 ? height : b.Bitmap.Height * width / b.Bitmap.Width;
                d = new BitmapDrawable(Bitmap.CreateScaledBitmap(b.Bitmap, w, h, true));
            }
            d.Source = d is BitmapDrawable bd ? $"{source} {bd.Bitmap.Width}x{bd.Bitmap.Height}" : source;
            return d;
        }
    }
}
