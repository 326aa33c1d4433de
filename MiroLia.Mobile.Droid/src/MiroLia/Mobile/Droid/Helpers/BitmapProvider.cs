using System;
using Android.Content;
using Android.Graphics;
using Android.Provider;

namespace MiroLia.Mobile.Droid.Helpers
{
    /// <summary>
    /// Small previews for lists: a gallery image by its media id, or an image file by its path.
    /// </summary>
    public class BitmapProvider
    {
        const int ThumbnailSize = 200;

        public Bitmap GetThumbnailForImageId(long imageId, ContentResolver contentResolver)
        {
            var uri = Android.Net.Uri.WithAppendedPath(MediaStore.Images.Media.ExternalContentUri, imageId.ToString());
            return Scale(MediaStore.Images.Media.GetBitmap(contentResolver, uri));
        }

        public Bitmap GetThumbnail(ContentResolver contentResolver, string path)
        {
            return Scale(BitmapFactory.DecodeFile(path));
        }

        // Fits the longer side into ThumbnailSize pixels, keeping the proportions.
        private static Bitmap Scale(Bitmap bitmap)
        {
            if (bitmap == null)
                return null;

            var ratio = (float)ThumbnailSize / Math.Max(bitmap.Width, bitmap.Height);
            return Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * ratio)), Math.Max(1, (int)(bitmap.Height * ratio)), true);
        }
    }
}
