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

        /// <summary>
        /// Each call makes a new instance, whereas the library's With hands back one shared
        /// instance.
        /// </summary>
        public static Picasso With(Context context) => new Picasso(context);

        public RequestCreator Load(int resourceId) => new RequestCreator(this, resourceId, null);

        public RequestCreator Load(string path) => new RequestCreator(this, 0, path);
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly Picasso picasso;
        readonly int resourceId;
        readonly string path;
        int width, height;

        internal RequestCreator(Picasso picasso, int resourceId, string path) { this.picasso = picasso; this.resourceId = resourceId; this.path = path; }

        public RequestCreator Resize(int targetWidth, int targetHeight) { width = targetWidth; height = targetHeight; return this; }

        public void Into(ImageView target)
        {
            Picasso.Targets.AddOrUpdate(target, this);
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
                using var s = picasso.Context.ContentResolver.OpenInputStream(Android.Net.Uri.Parse(path));
                d = new BitmapDrawable(BitmapFactory.DecodeStream(s) ?? throw new Java.IO.IOException("Failed to decode stream."));
                source = path;
            }
            if (d is BitmapDrawable b && width > 0)
                d = new BitmapDrawable(Bitmap.CreateScaledBitmap(b.Bitmap, width, height, true));
            d.Source = d is BitmapDrawable bd ? $"{source} {bd.Bitmap.Width}x{bd.Bitmap.Height}" : source;
            return d;
        }
    }
}
