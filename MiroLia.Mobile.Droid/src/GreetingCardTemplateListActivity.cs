/*
 * Shows the greeting card templates of one category in a grid and opens the detail screen for the
 * tapped template. The category id and card type come from the launching intent, and the card type
 * also sets the screen title. Templates load on a thread-pool thread. The adapter is then built
 * and item clicks are hooked up on the UI thread, so a tap can only arrive after
 * greetingCardTemplates is set.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "GreetingCardTemplateListActivity", Theme = "@style/MasterDetailTheme",  ScreenOrientation = ScreenOrientation.Portrait)]
    public class GreetingCardTemplateListActivity : BaseActivity
    {
        private GridView gridView;
        private GreetingCardImageAdapter greetingCardImageAdapter;
        private GreetingCardType greetingCardType;

        public int TemplateCategoryId { get; set; }
        private TemplateListViewModel greetingCardTemplates;

        protected override int LayoutResource { get { return Resource.Layout.activity_greeting_card_template_list; } }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Read under the key TemplateCategoryId; a missing value becomes -1.
            this.TemplateCategoryId = this.Intent.GetIntExtra("TemplateCategoryId", -1);
            // As in the detail screen, the intent must carry the card type's enum name or
            // Enum.Parse throws.
            this.greetingCardType = Enum.Parse<GreetingCardType>(this.Intent.GetStringExtra("greetingCardType"));
            if(this.greetingCardType == GreetingCardType.BabyCard)
            {
                this.Title = "Baby Thank You Cards";
            }
            else
            {
                this.Title = "Wedding Thank You Cards";
            }


            this.gridView = this.FindViewById<GridView>(Resource.Id.gridView1);
            var loading = this.ShowLoading();

            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var referenceDataService = App.Container.Resolve<ReferenceDataService>();
                        var greetingCardTemplates = await referenceDataService.GetGreetingCardTemplates(TemplateCategoryId);
                   
                        // Kept in a field because the click handler indexes into the same list the
                        // adapter draws from.
                        this.greetingCardTemplates = greetingCardTemplates;

                        RunOnUiThread(() =>
                        {
                            greetingCardImageAdapter = new GreetingCardImageAdapter(this, greetingCardTemplates.TemplateListItemViewModels, greetingCardType);
                            gridView.Adapter = greetingCardImageAdapter;
                            // Subscribed once, after the adapter exists, so every click position
                            // refers to a loaded template.
                            gridView.ItemClick += GridView_ItemClick;
                            this.HideLoading(loading);
                        });
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        this.HideLoading(loading);
                        this.ShowError("Opps!", ex.Message);
                    });
                }
            });
        }

        private void GridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The grid position maps directly to a list index, because the adapter shows the
            // templates in list order.
            var templateId = this.greetingCardTemplates.TemplateListItemViewModels[e.Position].TemplateId;
            var intent = new Intent(this, typeof(GreeetingCardDetailActivity));
            intent.PutExtra("templateId", templateId);
            intent.PutExtra("templateCategoryId", this.TemplateCategoryId);
            // The detail screen reloads the category by templateCategoryId to find this template,
            // so it needs all three extras.
            intent.PutExtra("greetingCardType", this.greetingCardType.ToString());
            this.StartActivityForResult(intent, 0);
        }
    }
}
