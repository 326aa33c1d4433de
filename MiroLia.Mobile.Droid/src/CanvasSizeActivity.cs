/*
 * Lists canvas print sizes with prices for the current country and passes the chosen size on to
 * orientation selection. OnCreate shows a loading indicator and fetches prices on a thread-pool
 * thread, building one PhotoSizeData row per price. It then binds the adapter on the UI thread; a
 * failure instead hides the indicator and shows the exception message. The orderId sent forward is
 * replaced by any orderId returned from later screens, so picking again reuses that order.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using System;
using System.Collections.Generic;
using System.Threading;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "PhotoSizeActivity", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CanvasSizeActivity : BaseActivity
    {
        ListView listView;
        IList<PhotoSizeData> PhotoSizeDataItems;

        protected override int LayoutResource => Resource.Layout.page_select_profile;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = "Select Size";

            listView = FindViewById<ListView>(Resource.Id.listview);

            // The list is created before the background work starts, and ListView_ItemClick
            // indexes into it by row position, so rows and entries must stay in the same order.
            PhotoSizeDataItems = new List<PhotoSizeData>();

            var loading = ShowLoading();

            listView.ItemClick += ListView_ItemClick;

            ThreadPool.QueueUserWorkItem(async (e) =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var rdService = App.Container.Resolve<ReferenceDataService>();
                        var prices = await rdService.GetProductPrices(ProductCategory.Canvas, GetCountryCode());

                        foreach (var price in prices)
                        {
                            // A price named "30x40" becomes the row "30x40 Canvas Print", with its
                            // price formatted by ToCurrencyString for the country code; the size
                            // is kept as the row's print size code for the click handler.
                            PhotoSizeDataItems.Add(new PhotoSizeData($"{price.Name} Canvas Print", $"Price: {price.Price.ToCurrencyString(GetCountryCode())}", price.Size));
                        }

                        RunOnUiThread(() =>
                        {
                            HideLoading(loading);
                            listView.Adapter = new PhotoSizeSelectionAdapter(this, PhotoSizeDataItems);
                        });
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        HideLoading(loading);
                        ShowError("Oops!", ex.Message);
                    });
                }
            });
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (resultCode == Result.Ok)
            {
                // -1 means the returned intent carried no orderId extra, in which case the current
                // orderId is kept.
                var orderIdExtra = data.GetIntExtra("orderId", -1);
                if (orderIdExtra != -1)
                    orderId = orderIdExtra;
            }
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = new Intent(this, typeof(SelectOrientationActivity));
            var sizeCode = PhotoSizeDataItems[e.Position].PrintSizeCode;

            intent.PutExtra("size", sizeCode);
            intent.PutExtra("orderId", orderId);
            // The category is put into the intent as its int value.
            intent.PutExtra("productCategory", ((int)ProductCategory.Canvas));

            StartActivityForResult(intent, 0);
        }
    }
}
