/*
 * Lists the current order's selected photos and sends the user on to add more photos, the cart or
 * the address step. LoadList reads the order's SelectedPhotosViewModel on a pool thread and binds
 * a new adapter on the UI thread. It runs when the activity is created and again whenever a child
 * activity returns Ok. A FirstUser result instead calls GoToAddAddress, which opens
 * AddAddressActivity only when the order has photos to upload.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

#nullable disable
namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Selected Prints", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
    public class SelectedPrintsReviewActivity : BaseActivity
    {

        protected override int LayoutResource => Resource.Layout.activity_selected_prints_review;

        ListView listView;
        Button continueButton;
        Button addMorePhotosButton;
        SelectedPhotosViewModel selectedPhotosViewModel;
        SelectedPrintsReviewAdapter selectedPrintsReviewAdapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.listView = this.FindViewById<ListView>(Resource.Id.lst_SelectedPhotos);
            // The list fills in asynchronously, after OnCreate has already returned.
            this.LoadList();
            this.continueButton = this.FindViewById<Button>(Resource.Id.btn_continue);
            this.continueButton.Click += this.ContinueButton_Click;
            addMorePhotosButton = this.FindViewById<Button>(Resource.Id.btn_addmorephotos);
            addMorePhotosButton.Click += this.AddMorePhotosButton_Click;
        }

        private void AddMorePhotosButton_Click(object sender, EventArgs e)
        {
            var intent = new Android.Content.Intent(this, typeof(PhotoSizeActivity));
            intent.PutExtra("orderId", orderId);
            this.StartActivityForResult(intent, 0);
        }

        void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Android.Content.Intent(this, typeof(CartActivity));
            // The cart is opened without an orderId extra.
            this.StartActivityForResult(intent, 0);
        }

        private void LoadList()
        { 
            System.Threading.ThreadPool.QueueUserWorkItem(e =>
            {
                using (App.Container.BeginLifetimeScope())
                {
                    OrderService orderService = App.Container.Resolve<OrderService>();
                    var order = orderService.GetOrder();
                    // This field is written on the pool thread and read by the UI callback posted
                    // just after it.
                    this.selectedPhotosViewModel = order.GetSelectedPhotosView();
                }

                this.RunOnUiThread(() =>
                {
                    // Each load builds a new adapter over the latest photos, replacing any earlier
                    // one.
                    this.selectedPrintsReviewAdapter = new SelectedPrintsReviewAdapter(this, this.selectedPhotosViewModel.SelectedPhotos);
                    this.listView.Adapter = this.selectedPrintsReviewAdapter;
                });

            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (resultCode == Result.Ok)
            {
                // An Ok result means a child screen may have changed the order, so the list is
                // rebuilt from it.
                this.LoadList();
            }
            else if(resultCode == Result.FirstUser)
            {
                this.GoToAddAddress();
            }

            base.OnActivityResult(requestCode, resultCode, data);
        }

        public void GoToAddAddress()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {

             var orderService = App.Container.Resolve<OrderService>();
              var order = orderService.GetOrder();
              
                // A count of zero or less shows the error and stays on this screen without
                // starting AddAddressActivity.
                if (order.GetPhotosToUploadCount() <= 0)
                {
                  this.ShowError("Photos Required", "Please add some photos to your order.");

                    return;
                }
            }

            var intent = new Intent(this, typeof(AddAddressActivity));
            intent.PutExtra("orderId", orderId);
            // The product category is passed as the enum's name string.
            intent.PutExtra("ProductCategory", MiroLia.Moblile.Shared.Entities.ProductCategory.PhotoPrint.ToString());
            this.StartActivityForResult(intent, 0);
        }

    }
}
