// Stand-in for Com.Nguyenhoanglam.Imagepicker (ImagePicker binding): its own screen lists the gallery's images; picking one returns it.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Com.Nguyenhoanglam.Imagepicker.Model;

namespace Com.Nguyenhoanglam.Imagepicker.Model
{
    public class Image : Java.Lang.Object, IParcelable
    {
        public Image(long id, string name, string path) { Id = id; Name = name; Path = path; }
        public long Id { get; }
        public string Name { get; }
        public string Path { get; }
    }
}

namespace Com.Nguyenhoanglam.Imagepicker.UI.Imagepicker
{
    public class ImagePicker
    {
        internal const int RequestCode = 100;
        internal const string ExtraImages = "ImagePickerImages";
        internal const string ExtraTitle = "ImagePickerTitle";

        public static Builder With(Activity activity) => new Builder(activity);

        public class Builder
        {
            readonly Activity activity;
            string imageTitle = "Tap to select";

            internal Builder(Activity activity) { this.activity = activity; }

            /// <summary>The device's picker lists every image at once: folder mode, camera, multiple mode and max size change nothing.</summary>
            public Builder SetFolderMode(bool folderMode) => this;
            /// <summary>
            /// Ignored too, unlike the library, which titles its folder screen with it.
            /// </summary>
            public Builder SetFolderTitle(string folderTitle) => this;
            public Builder SetImageTitle(string title) { imageTitle = title; return this; }
            public Builder SetMultipleMode(bool multipleMode) => this;
            public Builder SetMaxSize(int maxSize) => this;
            public Builder SetShowCamera(bool showCamera) => this;

            /// <summary>
            /// Only the image title reaches the screen; the library's own picker also receives the
            /// other settings.
            /// </summary>
            public void Start() => activity.StartActivityForResult(new Intent(activity, typeof(ImagePickerActivity)).PutExtra(ExtraTitle, imageTitle), RequestCode);
        }
    }

    /// <summary>The picker's screen: one list (console id "imagePickerList"), a row per gallery image, newest first.</summary>
    [Activity(Label = "Tap to select")]
    public class ImagePickerActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Title = Intent.GetStringExtra(ImagePicker.ExtraTitle) ?? Title;
            var images = new List<(Image Image, string Folder)>();
            using (var cursor = ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, new[] { "_id", "_display_name", "_data", "bucket_display_name" }, null, null, "date_added DESC"))
                while (cursor.MoveToNext())
                    images.Add((new Image(cursor.GetLong(0), cursor.GetString(1), cursor.GetString(2)), cursor.GetString(3)));
            var list = new ListView(this) { Id = AndroidDevice.Device.Current.App.IdFor("@+id/imagePickerList"), Adapter = new Rows(this, images) };
            list.ItemClick += (sender, e) =>
            {
                SetResult(Result.Ok, new Intent().PutParcelableArrayListExtra(ImagePicker.ExtraImages, new List<Image> { images[e.Position].Image }));
                Finish();
            };
            SetContentView(list);
        }

        class Rows : BaseAdapter
        {
            readonly Context context;
            readonly List<(Image Image, string Folder)> images;

            public Rows(Context context, List<(Image, string)> images) { this.context = context; this.images = images; }

            public override int Count => images.Count;
            public override Java.Lang.Object GetItem(int position) => images[position].Image;
            public override long GetItemId(int position) => images[position].Image.Id;
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var row = convertView as TextView ?? new TextView(context);
                row.Text = images[position].Folder + "/" + images[position].Image.Name;
                return row;
            }
        }
    }
}
