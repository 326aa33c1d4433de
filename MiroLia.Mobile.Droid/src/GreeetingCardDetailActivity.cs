/*
 * Shows one greeting card template with its image, text and the price of each pack size, and lets
 * the user go on to order it. OnCreate reads the template id, category id and card type from the
 * launching intent and wires the views. It then loads the category's templates and this template's
 * prices on a thread-pool thread and fills the views on the UI thread. The loading indicator is
 * hidden on success and on failure, and failures show the exception message. The order button
 * passes the same template id and card type on to the card builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;
using Android.Content.Res;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "GreeetingCardDetailActivity", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GreeetingCardDetailActivity : BaseActivity
    {
        private int templateId;
        private int templateCategoryId;
        private GreetingCardType greetingCardType;
        private ImageButton backButton;
        private LinearLayout priceContainerView;
        private ImageView imageView;
        private TextView titleTextView;
        private TextView descriptionTextView;
        private Button orderCardButton;
        private TemplateListItemViewModel template;
        private IList<GreetingCardPrice> prices;

        protected override int LayoutResource { get { return Resource.Layout.activity_greeting_card_detail; } }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Missing ids default to -1.
            this.templateId = this.Intent.GetIntExtra("templateId", -1);
            this.templateCategoryId = this.Intent.GetIntExtra("templateCategoryId", -1);
            // The intent must carry greetingCardType as the name of a GreetingCardType value;
            // otherwise GetStringExtra yields null and Enum.Parse throws before any view is set
            // up.
            this.greetingCardType = Enum.Parse<GreetingCardType>(this.Intent.GetStringExtra("greetingCardType"));

            var loading = this.ShowLoading();

            this.imageView = this.FindViewById<ImageView>(Resource.Id.imageView);
            this.backButton = this.FindViewById<ImageButton>(Resource.Id.backButton);
            this.titleTextView = this.FindViewById<TextView>(Resource.Id.titleTextView);
            this.descriptionTextView = this.FindViewById<TextView>(Resource.Id.descriptionTextView);
            this.priceContainerView = this.FindViewById<LinearLayout>(Resource.Id.priceContainerView);
            this.orderCardButton = this.FindViewById<Button>(Resource.Id.orderCardButton);

            // Clears the image so nothing shows until the template's drawable is set after
            // loading.
            this.imageView.SetImageBitmap(null);

            this.backButton.Click += BackButton_Click;
            this.orderCardButton.Click += OrderCardButton_Click;

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                        // Templates are fetched for the whole category, and the one whose
                        // TemplateId matches is picked out of that list.
                        var templates = await referenceDataService.GetGreetingCardTemplates(this.templateCategoryId);
                        this.template = templates.TemplateListItemViewModels.FirstOrDefault(x => x.TemplateId == this.templateId);
                        this.prices = await referenceDataService.GetGreetingCardPrices(this.templateId);

                        // View changes must happen on the UI thread, so all of them are posted
                        // back in one callback after both loads finish.
                        RunOnUiThread(() => 
                        {
                            this.HideLoading(loading);
                            this.titleTextView.Text = this.template.Name;
                            this.descriptionTextView.Text = this.template.Description;

                            // Image resources are named by a card type prefix plus the template
                            // id; for example, a BabyCard with template id 12 uses the drawable
                            // field BTC_12, and any other type uses WTC_12.
                            string name = null;
                            if (this.greetingCardType == GreetingCardType.BabyCard)
                            {
                                name = "BTC_";
                            }
                            else
                            {
                                name = "WTC_";
                            }
                            this.imageView.SetImageDrawable(GetDrawable(this, name + this.template.TemplateId.ToString()));

                            // Clears earlier price rows so that rebuilding the list does not add
                            // duplicates.
                            this.priceContainerView.RemoveAllViews();

                            foreach(var price in this.prices)
                            {
                                var view = this.LayoutInflater.Inflate(Resource.Layout.greeting_card_price_layout, null);
                                // For a price with Quantity 10 this reads "10 Cards with
                                // Envelopes".
                                view.FindViewById<TextView>(Resource.Id.titleTextView).Text = price.Quantity.ToString() + " Cards with Envelopes";
                                view.FindViewById<TextView>(Resource.Id.priceTextView).Text = price.Price.ToCurrencyString(this.GetCountryCode());
                                this.priceContainerView.AddView(view);
                            }
                        
                        });
                    }
                }
                catch (Exception ex)
                {
                    // Posted to the UI thread because the error dialog and the loading indicator
                    // are views.
                    RunOnUiThread(() =>
                    {
                        this.HideLoading(loading);
                        this.ShowError("Opps!", ex.Message);
                    });
                }
            });
        }

        private void OrderCardButton_Click(object sender, EventArgs e)
        {
            var intent = new Intent(this, typeof(GreetingCardBuilderActivity));
            intent.PutExtra("templateId", this.templateId);
            intent.PutExtra("greetingCardType", this.greetingCardType.ToString());
            this.StartActivityForResult(intent, 0);
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            this.OnBackPressed();
        }

        public static Drawable GetDrawable(Context mContext, String name)
        {
            // Finds the generated Resource.Drawable constant by field name through reflection; the
            // name must match a field exactly, or GetField returns null and the call throws.
            var drawableId = (int)typeof(Resource.Drawable).GetField(name).GetValue(null);

            return mContext.Resources.GetDrawable(drawableId);
        }
    }
}
