/*
 * Shows two fixed rows, portrait and landscape, and forwards the size and category it was started
 * with, plus the chosen orientation and the order id, to a builder. The category picks the
 * builder: FramedPrint opens FramedPrintBuilderActivity, and any other value opens
 * PhotoBlockBuilderActivity. The adapter holds no data of its own; a row's position is the
 * orientation.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using MiroLia.Moblile.Shared.Entities;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Portrait or landscape for the size passed in. Framed prints go on to the frame builder,
    /// blocks and canvases to the photo block builder, with size, portrait, orderId and category.
    /// </summary>
    [Activity(Label = "Select Orientation", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectOrientationActivity : BaseActivity
    {
        ListView listView;
        string size;
        ProductCategory productCategory;

        protected override int LayoutResource => Resource.Layout.activity_select_orientation;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            size = Intent.GetStringExtra("size");
            // A missing extra gives 0, which is cast to ProductCategory as it stands; unless 0 is
            // FramedPrint, it leads to the photo block builder.
            productCategory = (ProductCategory)Intent.GetIntExtra("productCategory", 0);

            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.Adapter = new SelectOrientationAdapter(this);
            listView.ItemClick += ListView_ItemClick;
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = productCategory == ProductCategory.FramedPrint
                ? new Intent(this, typeof(FramedPrintBuilderActivity))
                : new Intent(this, typeof(PhotoBlockBuilderActivity));

            // Row 0 is portrait, row 1 landscape, as SelectOrientationAdapter lists them.
            intent.PutExtra("size", size);
            intent.PutExtra("portrait", e.Position == 0);
            intent.PutExtra("orderId", orderId);
            intent.PutExtra("productCategory", (int)productCategory);
            StartActivityForResult(intent, 0);
        }
    }

    public class SelectOrientationAdapter : BaseAdapter
    {
        Activity context;

        public SelectOrientationAdapter(Activity context)
        {
            this.context = context;
        }

        /// <summary>
        /// Always two rows; GetView maps position 0 to Portrait and every other position to
        /// Landscape.
        /// </summary>
        public override int Count => 2;

        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Inflates a new row on each call and does not reuse convertView; with only two rows
            // this costs little.
            convertView = context.LayoutInflater.Inflate(Resource.Layout.item_select_orientation, null);
            convertView.FindViewById<TextView>(Resource.Id.titleTextView).Text = position == 0 ? "Portrait" : "Landscape";
            return convertView;
        }
    }
}
