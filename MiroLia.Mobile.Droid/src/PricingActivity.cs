/*
 * Builds a pricing page from the country's app settings. For each enabled category that has a
 * title here it collects rows of name and price text, then inflates one section per category with
 * one row per entry. All network and database work runs on a pool thread, and the finished
 * sections reach the UI thread in one go, so views are touched only there. An enabled category
 * missing from the titles dictionary is left out.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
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
    /// The drawer's FAQ: the prices of every category on sale in the country. Print prices come
    /// by quantity band from the app settings, the others from the product prices.
    /// </summary>
    [Activity(Label = "Pricing", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PricingActivity : BaseActivity
    {
        /// <summary>
        /// Also serves as the filter of shown categories; its own order is not used, since sections
        /// follow the order GetEnabledProductCategories returns.
        /// </summary>
        static readonly Dictionary<ProductCategory, string> titles = new Dictionary<ProductCategory, string>
        {
            { ProductCategory.PhotoPrint, "Photo Prints" },
            { ProductCategory.PhotoBlock, "Photo Blocks" },
            { ProductCategory.Canvas, "Premium Canvas Prints" },
            { ProductCategory.FramedPrint, "Framed Prints" }
        };

        LinearLayout pricingContainer;

        protected override int LayoutResource => Resource.Layout.activity_pricing;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            pricingContainer = FindViewById<LinearLayout>(Resource.Id.pricingContainer);

            var loading = ShowLoading();
            // Read on the UI thread before the work is queued, then captured by the lambda.
            var countryCode = GetCountryCode();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                var sections = new List<(string Title, List<(string Name, string Price)> Rows)>();

                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                    // Besides returning them, this call replaces the app settings stored on the
                    // device.
                    var appSettings = await referenceDataService.GetAppSettings(countryCode);

                    foreach (var category in appSettings.GetEnabledProductCategories(countryCode).Where(titles.ContainsKey))
                    {
                        // Example: a print band named "6x4" for 1 to 49 at 0.15 in GB gives "6x4
                        // (1 - 49)" and "£0.15 each". Each other category makes its own request,
                        // awaited one after another.
                        var rows = category == ProductCategory.PhotoPrint
                            ? appSettings.PhotoPrintPrices.Select(x => ($"{x.Name}  ({x.MinQuantityThreshold} - {x.MaxQuantityThreshold})", $"{x.Price.ToCurrencyString(countryCode)} each")).ToList()
                            : (await referenceDataService.GetProductPrices(category, countryCode)).Select(x => (x.Name, x.Price.ToCurrencyString(countryCode))).ToList();
                        sections.Add((titles[category], rows));
                    }
                }

                RunOnUiThread(() =>
                {
                    HideLoading(loading);

                    // One block per category, one row per size or quantity band.
                    foreach (var section in sections)
                    {
                        // Inflated with a null parent, so the root layout parameters from the XML
                        // are not applied; the section is added to the container afterwards.
                        var sectionView = LayoutInflater.Inflate(Resource.Layout.activity_photo_print_prices, null);
                        sectionView.FindViewById<TextView>(Resource.Id.sectionTitleTextView).Text = section.Title;
                        var itemsContainer = sectionView.FindViewById<LinearLayout>(Resource.Id.sectionItemsContainer);

                        foreach (var row in section.Rows)
                        {
                            var rowView = LayoutInflater.Inflate(Resource.Layout.lv_cart_item, null);
                            rowView.FindViewById<TextView>(Resource.Id.itemTextView).Text = row.Name;
                            rowView.FindViewById<TextView>(Resource.Id.itemValueTextView).Text = row.Price;
                            itemsContainer.AddView(rowView);
                        }

                        pricingContainer.AddView(sectionView);
                    }
                });
            });
        }
    }
}
