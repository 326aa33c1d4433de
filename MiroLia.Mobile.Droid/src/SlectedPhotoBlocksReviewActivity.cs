/*
 * Shows the items of one product category in the current order and routes the user to add more
 * items, to the cart or to the address screen. The category comes from the intent and picks the
 * title, the button label, which order view LoadList shows and which screen adds more items.
 * LoadList reads the order on a worker thread and binds the adapter on the UI thread, and it runs
 * again whenever a started screen returns Ok. Back is overridden to open the add-more screen and
 * finish this one.
 */
using System;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Android.Widget;
using Android.Views;
using MiroLia.Moblile.Shared.ViewModels;
using MiroLia.Moblile.Shared.Services;
using Autofac;
using MiroLia.Moblile.Shared.Entities;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Photo Blocks", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
    public class SlectedPhotoBlocksReviewActivity : BaseActivity
    {
        private ListView listView;
        private Button continueButton;
        private Button addMorePhotosButton;
        private SelectedSinglePhotoProductsViewModel selectedPhotoBlocksViewModel;
        private SelectedPhotoBlocksReviewAdapter selectedPhotoBlocksReviewAdapter;
        /// <summary>
        /// Defaults to enum value 0 when the extra is missing; categories other than the three
        /// handled leave the title and button label unchanged.
        /// </summary>
        private ProductCategory productCategory;
        protected override int LayoutResource => Resource.Layout.activity_selected_photo_blocks_review;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            productCategory = (ProductCategory)Intent.GetIntExtra("productCategory", 0);

            addMorePhotosButton = FindViewById<Button>(Resource.Id.addMorePhotosButton);
            if (productCategory == ProductCategory.PhotoBlock)
            {
                Title = "Photo Blocks";
                addMorePhotosButton.Text = "+ Add More Blocks";
            }
            else if (productCategory == ProductCategory.Canvas)
            {
                Title = "Canvases";
                addMorePhotosButton.Text = "+ Add More Canvases";
            }
            else if (productCategory == ProductCategory.FramedPrint)
            {
                Title = "Framed Prints";
                addMorePhotosButton.Text = "+ Add More Frames";
            }
            listView = FindViewById<ListView>(Resource.Id.selectedPrintsReviewListView);
            // LoadList works asynchronously, so the list fills after OnCreate returns.
            LoadList();
            continueButton = FindViewById<Button>(Resource.Id.continueButton);
            continueButton.Click += ContinueButton_Click;
            addMorePhotosButton.Click += AddMorePhotosButton_Click;
        }
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Ok from any child screen reloads the list and picks up items added there. FirstUser
            // sends the user to the address screen, and other results reach only the base handler.
            if (resultCode == Result.Ok)
            {
                LoadList();
            }
            else if (resultCode == Result.FirstUser)
            {
                GoToAddAddress();
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
        private void AddMorePhotosButton_Click(object sender, EventArgs e)
        {
            // Each category opens its own selection screen with the current orderId. Unlike
            // AddMore, this screen stays open underneath.
            if (productCategory == ProductCategory.PhotoBlock)
            {
                var intent = new Intent(this, typeof(PhotoBlockSizeActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
                return;
            }

            if (productCategory == ProductCategory.Canvas)
            {
                var intent = new Intent(this, typeof(CanvasSizeActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
                return;
            }

            if (productCategory == ProductCategory.FramedPrint)
            {
                var intent = new Intent(this, typeof(FramedPrintListActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
                return;
            }
        }

        void ContinueButton_Click(object sender, EventArgs e)
        {
            // The cart is started without an order id.
            var intent = new Intent(this, typeof(CartActivity));
            StartActivityForResult(intent, 0);
        }

        public void GoToAddAddress()
        {
            var intent = new Intent(this, typeof(AddAddressActivity));
            intent.PutExtra("orderId", this.orderId);
            // The category is passed as its enum name under "ProductCategory", not as the int used
            // under "productCategory" elsewhere in these screens.
            intent.PutExtra("ProductCategory", this.productCategory.ToString());
            StartActivityForResult(intent, 0);
        }

        private void LoadList()
        {
            // The order is fetched without an id. The view model field is written on the worker
            // thread and read in the RunOnUiThread callback queued after it; a category matching
            // no branch leaves the field at its previous value.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    var order = orderService.GetOrder();
                    if (productCategory == ProductCategory.PhotoBlock)
                    {
                        selectedPhotoBlocksViewModel = order.GetSelectedPhotoBlocksView();
                    }
                    else if (productCategory == ProductCategory.Canvas)
                    {
                        selectedPhotoBlocksViewModel = order.GetSelectedCanvasesView();
                    }
                    else if (productCategory == ProductCategory.FramedPrint)
                    {
                        selectedPhotoBlocksViewModel = order.GetSelectedFramedPrintsView();
                    }
                }
                RunOnUiThread(() =>
                {
                    // The adapter gets the SelectedPhotoBlocks list of whichever view was built,
                    // together with the category.
                    this.selectedPhotoBlocksReviewAdapter = new SelectedPhotoBlocksReviewAdapter(this, selectedPhotoBlocksViewModel.SelectedPhotoBlocks,productCategory);
                    this.listView.Adapter = this.selectedPhotoBlocksReviewAdapter;
                });
            });
        }

        /// <summary>
        /// Back does not simply close the screen; it goes through AddMore.
        /// </summary>
        public override void OnBackPressed()
        {
            AddMore();
        }

        private void AddMore()
        {
            if (productCategory == ProductCategory.PhotoBlock)
            {
                var intent = new Intent(this, typeof(PhotoBlockSizeActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
            }
            else if (productCategory == ProductCategory.Canvas)
            {
                var intent = new Intent(this, typeof(CanvasSizeActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
            }
            else if (productCategory == ProductCategory.FramedPrint)
            {
                var intent = new Intent(this, typeof(FramedPrintListActivity));
                intent.PutExtra("orderId", this.orderId);
                StartActivityForResult(intent, 0);
            }
            // Runs for every category, even when no screen was started, so this screen always
            // closes on back.
            this.Finish();
        }
    }
}
