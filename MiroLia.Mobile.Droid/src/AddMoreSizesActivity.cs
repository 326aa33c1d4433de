/*
 * Shows a fixed list of five print sizes and, when one is tapped, opens CroppingActivity for the
 * image and order passed in through the intent. When cropping comes back with Ok, the returned
 * data is handed unchanged to whichever activity started this one, and this activity then
 * finishes. OnCreate must store the imageId and orderId extras before any row can be tapped,
 * because the click handler forwards them.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Add More Sizes", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AddMoreSizesActivity : BaseActivity
    {
        private ListView listView;
        private IList<PhotoSizeData> PhotoSizeDataItems;
        private string imageId;

        protected override int LayoutResource => Resource.Layout.AddMoreSizesProductPage;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The order id falls back to -1 when the extra is absent, and it is forwarded to
            // cropping as it is.
            this.orderId = this.Intent.GetIntExtra("orderId", -1);
            this.imageId = this.Intent.GetStringExtra("imageId");

            Title = "Select Size";

            // ListView_ItemClick indexes this same list by row position, so it must be the list
            // given to the adapter. For example, tapping the third row picks "size5x5".
            this.PhotoSizeDataItems = new List<PhotoSizeData>();
            this.PhotoSizeDataItems.Add(new PhotoSizeData("6\" x 4\" Prints", "(15cm x 10cm)", "size6x4"));
            this.PhotoSizeDataItems.Add(new PhotoSizeData("7\" x 5\" Prints", "(17cm x 12cm)", "size7x5"));
            this.PhotoSizeDataItems.Add(new PhotoSizeData("5\" x 5\" Prints", "(12cm x 12cm)", "size5x5"));
            this.PhotoSizeDataItems.Add(new PhotoSizeData("8\" x 6\" Prints", "(20cm x 15cm)", "size8x6"));
            this.PhotoSizeDataItems.Add(new PhotoSizeData("10\" x 8\" Prints", "(25cm x 20cm)", "size10x8"));

            this.listView = FindViewById<ListView>(Resource.Id.printSizeSelectionListView);
            this.listView.ItemClick += ListView_ItemClick;
            this.listView.Adapter = new PhotoSizeSelectionAdapter(this, this.PhotoSizeDataItems);
            
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Only an Ok result is passed up. Cancelling cropping leaves the user on this list to
            // choose again.
            if (resultCode == Result.Ok)
            {
                SetResult(Result.Ok, data);
                this.Finish();
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var printSize = this.PhotoSizeDataItems[e.Position];
            var cropActivityIntent = new Intent(this, typeof(CroppingActivity));
            cropActivityIntent.PutExtra("imageId", this.imageId);
            cropActivityIntent.PutExtra("printSizeCode", printSize.PrintSizeCode);
            cropActivityIntent.PutExtra("orderId", this.orderId);
            // OnActivityResult never checks request code 0, so any Ok result from a child ends
            // this screen.
            this.StartActivityForResult(cropActivityIntent, 0);
        }
    }
}
