/*
 * Lets the user choose a print size for a photo-print order. OnCreate builds a fixed list of five
 * sizes and shows them through PhotoSizeSelectionAdapter; tapping a row passes that size's code
 * and the current order id to SelectAlbumActivity.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "PhotoSizeActivity", Theme = "@style/MasterDetailTheme",  ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PhotoSizeActivity : BaseActivity
    {
        private ListView listView;

        private IList<PhotoSizeData> PhotoSizeDataItems;

        protected override int LayoutResource => Resource.Layout.activity_photo_size;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = "Select Size";

            // List order is display order, and the click handler indexes by position, so tapping
            // the third row (position 2) sends "size5x5".
            PhotoSizeDataItems = new List<PhotoSizeData>();
            PhotoSizeDataItems.Add(new PhotoSizeData("6\" x 4\" Prints", "(15cm x 10cm)", "size6x4"));
            PhotoSizeDataItems.Add(new PhotoSizeData("7\" x 5\" Prints", "(17cm x 12cm)", "size7x5"));
            PhotoSizeDataItems.Add(new PhotoSizeData("5\" x 5\" Prints", "(12cm x 12cm)", "size5x5"));
            PhotoSizeDataItems.Add(new PhotoSizeData("8\" x 6\" Prints", "(20cm x 15cm)", "size8x6"));
            PhotoSizeDataItems.Add(new PhotoSizeData("10\" x 8\" Prints", "(25cm x 20cm)", "size10x8"));

            listView = FindViewById<ListView>(Resource.Id.listView);

            listView.ItemClick += ListView_ItemClick;
            listView.Adapter = new PhotoSizeSelectionAdapter(this, PhotoSizeDataItems);
        }

        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var photoSizeData = PhotoSizeDataItems[e.Position];

            var intent = new Intent(this, typeof(SelectAlbumActivity));
            intent.PutExtra("PrintSizeCode", photoSizeData.PrintSizeCode);
            // The order id received from the home screen is passed on unchanged.
            intent.PutExtra("orderId", orderId);
            StartActivityForResult(intent, 0);
        }

    }

    /// <summary>
    /// Adapter over PhotoSizeData that reuses recycled rows and fills each one with a size's title
    /// and metric subtitle.
    /// </summary>
    public class PhotoSizeSelectionAdapter : BaseAdapter<PhotoSizeData>
    {
        IList<PhotoSizeData> items;
        Activity context;

        public PhotoSizeSelectionAdapter(Activity context, IList<PhotoSizeData> items) : base()
        {
            this.context = context;
            this.items = items;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override PhotoSizeData this[int position] => items[position];

        public override int Count => items.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];

            var view = convertView;

            // A new row is inflated only when the ListView has none to recycle; both texts are set
            // on every call, so a recycled row always shows the current item.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.item_photo_size, null);
            }

            view.FindViewById<TextView>(Resource.Id.titleTextView).Text = item.Text;
            view.FindViewById<TextView>(Resource.Id.subtitleTextView).Text = item.Subtext;

            var bcg = view.FindViewById<LinearLayout>(Resource.Id.bcg);

            bcg.SetBackgroundResource(Resource.Drawable.RoundedBorder);

            return view;
        }
    }

    /// <summary>
    /// Holds one size option: Text is the title, Subtext the metric size in brackets, and
    /// PrintSizeCode the value passed to the album screen.
    /// </summary>
    public class PhotoSizeData
    {
        public PhotoSizeData(string text, string subText, string printSizeCode)
        {
            this.Text = text;
            this.Subtext = subText;
            this.PrintSizeCode = printSizeCode;
        }

        public string Text { get; set; }

        public string Subtext { get; set; }

        public string PrintSizeCode { get; set; }
    }

}
