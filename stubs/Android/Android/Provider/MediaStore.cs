// Stand-in for Android.Provider.MediaStore: the media store's URIs, column names and image decoding.
using Android.Content;
using Android.Graphics;

namespace Android.Provider
{
    public enum MediaType { Image = 1 }

    public static class MediaStore
    {
        public static class MediaColumns
        {
            public const string Id = "_id", Data = "_data", DateAdded = "date_added", DateTaken = "datetaken",
                MimeType = "mime_type", Title = "title", BucketId = "bucket_id", BucketDisplayName = "bucket_display_name";
        }

        public static class Files
        {
            public static Android.Net.Uri GetContentUri(string volumeName) => Android.Net.Uri.Parse($"content://media/{volumeName}/file");

            public static class FileColumns
            {
                public const string Id = MediaColumns.Id, Data = MediaColumns.Data, DateAdded = MediaColumns.DateAdded, MediaType = "media_type",
                    MimeType = MediaColumns.MimeType, Title = MediaColumns.Title;
            }
        }

        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");

                public static Bitmap GetBitmap(ContentResolver cr, Android.Net.Uri url)
                {
                    using var s = cr.OpenInputStream(url);
                    return BitmapFactory.DecodeStream(s);
                }

                public static class InterfaceConsts
                {
                    public const string Id = MediaColumns.Id, Data = MediaColumns.Data, BucketId = MediaColumns.BucketId, BucketDisplayName = MediaColumns.BucketDisplayName,
                        DateTaken = MediaColumns.DateTaken;
                }
            }

        }
    }
}
