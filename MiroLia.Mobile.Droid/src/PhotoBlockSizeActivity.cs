/*
 * Loads the photo block prices for the user's country on a pool thread, turns each price into a
 * list row with a name, a formatted price and its size code, and hands the rows to the list on the
 * UI thread. A tap passes that row's size code, the order id and the PhotoBlock category on to
 * SelectOrientationActivity. PhotoSizeDataItems is shared by the loader and the click handler; the
 * handler indexes it by row position, so its order must stay the adapter's order.
 */
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Lists photo block sizes with local prices, as CanvasSizeActivity does for canvases; tapping
    /// a size opens orientation selection for it.
    /// </summary>
    [Activity(Label = "Select Size", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PhotoBlockSizeActivity : BaseActivity
    {
        ListView listView;
        IList<PhotoSizeData> PhotoSizeDataItems;

        protected override int LayoutResource => Resource.Layout.page_select_profile;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = "Select Size";

            listView = FindViewById<ListView>(Resource.Id.listview);

            PhotoSizeDataItems = new List<PhotoSizeData>();

            var loading = ShowLoading();

            listView.ItemClick += ListView_ItemClick;

            ThreadPool.QueueUserWorkItem(async (e) =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var rdService = App.Container.Resolve<ReferenceDataService>();
                    var countryCode = GetCountryCode();
                    var prices = await rdService.GetProductPrices(ProductCategory.PhotoBlock, countryCode);

                    foreach (var price in prices)
                    {
                        // Example: a price named "10x10" at 12.5 with country GB gives the row
                        // "10x10 Photo Block" with "Price: £12.50".
                        PhotoSizeDataItems.Add(new PhotoSizeData($"{price.Name} Photo Block", $"Price: {price.Price.ToCurrencyString(countryCode)}", price.Size));
                    }

                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        // The adapter is set only after the list is filled, so a row can be tapped
                        // only once PhotoSizeDataItems holds it.
                        listView.Adapter = new PhotoSizeSelectionAdapter(this, PhotoSizeDataItems);
                    });
                }
            });
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = new Intent(this, typeof(SelectOrientationActivity));
            intent.PutExtra("size", PhotoSizeDataItems[e.Position].PrintSizeCode);
            intent.PutExtra("orderId", orderId);
            intent.PutExtra("productCategory", (int)ProductCategory.PhotoBlock);
            StartActivityForResult(intent, 0);
        }
    }
}
