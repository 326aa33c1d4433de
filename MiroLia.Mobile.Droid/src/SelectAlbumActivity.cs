/*
 * Lists the device's photo albums so the user can pick one for the print order. Albums load only
 * from the permission-result callback: once read-storage access is granted, LoadAlbums queries
 * MediaStore on a worker thread, keeps one entry per album name and binds AlbumsAdapter on the UI
 * thread. Tapping an album sends its bucket id, the print size code and the order id to
 * SelectPhotosActivity. If access is denied, the list stays empty.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

using Android;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Provider;

using Plugin.CurrentActivity;

using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;

using Android.Net;
using Android.Runtime;
using Android.Graphics;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Provides an activity to see the display of images 
    /// </summary>
    [Activity(Label = "Select Album", Theme = "@style/MasterDetailTheme", ScreenOrientation= Android.Content.PM.ScreenOrientation.Portrait)]
    public class SelectAlbumActivity : BaseActivity, ActivityCompat.IOnRequestPermissionsResultCallback
    {
        private ListView listView;

        /// <summary>
        /// Filled by getCameraImages on a worker thread and read on the UI thread once that work is
        /// done; the click handler indexes into it by position.
        /// </summary>
        IList<ImageItemModel> Albums;

        protected override int LayoutResource => Resource.Layout.activity_select_album;

        /// <summary>
        /// Taken from the "PrintSizeCode" extra set by PhotoSizeActivity and passed on to the photo
        /// screen.
        /// </summary>
        public string PrintSizeCode { get; set; }

        /// <summary>
        /// Performs initialisation of the activity.
        /// </summary>
        /// <param name="savedInstanceState">Activity instance state to use for initialisation</param>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                RequestStoragePermission();
            }

            PrintSizeCode = Intent.GetStringExtra("PrintSizeCode");
            Albums = new List<ImageItemModel>();

            listView = FindViewById<ListView>(Resource.Id.listView);

            listView.ItemClick += ListView_ItemClick;

            // Albums load only through OnRequestPermissionsResult, so a request is made on every
            // creation; when access is already held, the system answers with a grant without
            // prompting.
            RequestStoragePermission();
        }

        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var album = Albums[e.Position];
            var intent = new Intent(this, typeof(SelectPhotosActivity));
            // The bucket id tells the next screen which album's photos to list.
            intent.PutExtra("albumId", album.BucketId);
            intent.PutExtra("PrintSizeCode", PrintSizeCode);
            intent.PutExtra("orderId", orderId);
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Request code that OnRequestPermissionsResult matches to recognise the answer to this
        /// request.
        /// </summary>
        int REQUEST_STORAGE = 1;

        void RequestStoragePermission()
        {
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, Android.Manifest.Permission.ReadExternalStorage))
            {
                ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.ReadExternalStorage }, REQUEST_STORAGE);
            }
            else
            {
                ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.ReadExternalStorage }, REQUEST_STORAGE);
            }
        }

        public void LoadAlbums()
        {
            var loading = ShowLoading();

            // The media query runs off the UI thread; a repeated load does not duplicate entries,
            // because getCameraImages skips album names already in the list.
            ThreadPool.QueueUserWorkItem(e =>
            {
                getCameraImages();

                RunOnUiThread(() =>
                {
                    HideLoading(loading);
                    listView.Adapter = new AlbumsAdapter(this, Albums);
                });
            });
        }


        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == REQUEST_STORAGE)
            {
                // Loading starts only when exactly one result comes back and it is a grant; a
                // denial leaves the list empty with no message.
                if (grantResults.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    LoadAlbums();
                }

            }

            else
            {
                // Results for any other request code are passed on to the base handler.
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }

        }

        /// <summary>
        /// Returns true on every path that completes; the value only signals that the scan
        /// finished.
        /// </summary>
        public bool getCameraImages()
        {
            var projection = new string[]{
                MediaStore.Images.Media.InterfaceConsts.BucketId,
                MediaStore.Images.Media.InterfaceConsts.BucketDisplayName,
                MediaStore.Images.Media.InterfaceConsts.DateTaken,
                MediaStore.Images.Media.InterfaceConsts.Data,
                 MediaStore.Images.Media.InterfaceConsts.Id
            };

            // Sorting newest first means the first row seen for each album is its latest photo,
            // and that row's date, path and id become the album's entry.
            var sortBy = "datetaken DESC";

            var baseUri = MediaStore.Images.Media.ExternalContentUri;

            ICursor imageCursor = ContentResolver.Query(baseUri, projection, null, null, sortBy);

            // A null cursor leaves Albums unchanged.
            if (imageCursor == null)
                return true;

            if (imageCursor.MoveToFirst())
            {
                // Column indexes are looked up once, before the loop, and reused for every row.
                var bucketColumn = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.BucketId);
                var bucketDisplayColumn = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.BucketDisplayName);
                var dateTakenColumn = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.DateTaken);
                var dataColumn = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Data);
                var idColumn = imageCursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Id);

                do
                { 
                    var bucketId = imageCursor.GetString(bucketColumn);
                    var bucket = imageCursor.GetString(bucketDisplayColumn);
                    var dateTaken = imageCursor.GetString(dateTakenColumn);
                    var path = imageCursor.GetString(dataColumn);
                    var id = imageCursor.GetLong(idColumn);

                    // Albums are merged by display name, not bucket id, so two folders with the
                    // same name in different places become one entry with the first-seen bucket
                    // id.
                    if (!Albums.Any(x => x.Title == bucket))
                    {
                        Albums.Add(new ImageItemModel(bucketId, bucket, dateTaken, path, id));
                    }

                }
                while (imageCursor.MoveToNext());
            }

            imageCursor.Close();
            return true;
        }


    }
}
