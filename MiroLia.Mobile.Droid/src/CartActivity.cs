/*
 * Shows the cart's items in a list and sends the user onward from it. Tapping a row opens the
 * review screen for that row's product category. Add Products opens the home screen. Checkout
 * opens sign-in or address entry, depending on whether a customer is stored. LoadList fetches the
 * items from OrderService on a pool thread, then on the UI thread builds a CartAdapter over them
 * and attaches it to the ListView. The cartItems field it fills is read by position in the
 * row-click handler. Deleting a row asks for confirmation, removes that row's product category,
 * waits a second and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;
using Java.Lang;

namespace MiroLia.Mobile.Droid.Activities
{
	[Activity(Label = "Cart", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
	public class CartActivity : BaseActivity
	{
        /// <summary>
        /// Replaced as a whole on each LoadList run and null until the first load finishes.
        /// ListView row positions index straight into it, so it has to match the adapter currently
        /// attached.
        /// </summary>
        private IList<CartItem> cartItems;
        protected override int LayoutResource => Resource.Layout.activity_cart;
		private ListView listView;
		private Button addProductsButton;
		private Button checkoutButton;
		private CartAdapter cartAdapter;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            this.listView = this.FindViewById<ListView>(Resource.Id.listView);
			this.addProductsButton = this.FindViewById<Button>(Resource.Id.addProductsButton);
            this.checkoutButton = this.FindViewById<Button>(Resource.Id.checkoutButton);

            // The handlers are wired while the list is still empty; it fills later, once the
            // background fetch posts back to the UI thread.
            this.listView.ItemClick += ListView_ItemClick;
			LoadList();

			this.addProductsButton.Click += AddProductsButton_Click;
			this.checkoutButton.Click += CheckoutButton_Click;
		}

        private void AddProductsButton_Click(object sender, EventArgs e)
        {
			var intent = new Intent(this, typeof(HomeActivity));
			StartActivityForResult(intent, 0);
		}

		/// <summary>
		/// Looks up the stored customer. With none, starts LoginActivity with this activity's
		/// orderId and relies on OnActivityResult to go on to the address screen after sign-in.
		/// Otherwise it goes to the address screen directly.
		/// </summary>
		private void CheckoutButton_Click(object sender, System.EventArgs e)
		{
			// Make sure they are logged in
			Customer customer;

			using (var scope = App.Container.BeginLifetimeScope())
			{
				var service = App.Container.Resolve<CustomerService>();
				customer = service.GetCustomer();
			}

			if (customer == null)
			{
				var intent = new Intent(this, typeof(LoginActivity));
				intent.PutExtra("orderId", orderId);
				StartActivityForResult(intent, 0);
			}
			else
			{
				GoToAddAddress();
			}
		}

		// A sign-in started by Checkout returns FirstUser; the flow then goes on to the address.
		protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
		{
			// The request code is not checked, so a FirstUser result from any screen started here
			// leads to the address screen.
			if (resultCode == Result.FirstUser)
				GoToAddAddress();

			base.OnActivityResult(requestCode, resultCode, data);
		}

		/// <summary>
		/// Shared by the signed-in Checkout path and the post-login result. It passes the orderId
		/// inherited from the base activity, so the address screen works on the same order.
		/// </summary>
		public void GoToAddAddress()
		{
            Intent intent = new Intent(this, typeof(AddAddressActivity));
            intent.PutExtra("orderId", orderId);
            StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Picks the review screen from the tapped item's product category and passes that item's
        /// own OrderId, not the activity's. Any category other than these five makes the tap do
        /// nothing.
        /// </summary>
        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            CartItem cartItem = cartItems[e.Position];

            if (cartItem.ProductCategory == ProductCategory.PhotoPrint)
            {
                Intent intent = new Intent(this, typeof(SelectedPrintsReviewActivity));
                intent.PutExtra("orderId", cartItem.OrderId);
                StartActivityForResult(intent, 0);
            }
            else if (cartItem.ProductCategory == ProductCategory.GreetingCard)
            {
                Intent intent = new Intent(this, typeof(GreetingCardOrderReviewActivity));
                intent.PutExtra("orderId", cartItem.OrderId);
                StartActivityForResult(intent, 0);
            }
            else if (cartItem.ProductCategory == ProductCategory.PhotoBlock)
            {
                Intent intent = new Intent(this, typeof(PhotoBlockOrderReviewActivity));
                intent.PutExtra("orderId", cartItem.OrderId);
                StartActivityForResult(intent, 0);
            } else if (cartItem.ProductCategory == ProductCategory.Canvas)
            {
                Intent intent = new Intent(this, typeof(CanvasOrderReviewActivity));
                intent.PutExtra("orderId", cartItem.OrderId);
                StartActivityForResult(intent, 0);
            } else if (cartItem.ProductCategory == ProductCategory.FramedPrint)
            {
                Intent intent = new Intent(this, typeof(FramedPrintOrderReviewActivity));
                intent.PutExtra("orderId", cartItem.OrderId);
                StartActivityForResult(intent, 0);
            }
        }

        private void LoadList()
        {
            // The closure captures this dialog, so the UI-thread callback hides exactly this
            // instance.
            AndroidX.AppCompat.App.AlertDialog loading = ShowLoading();

            // The service call runs off the UI thread and only assigns cartItems here; the UI
            // reads the list after the RunOnUiThread hop.
            ThreadPool.QueueUserWorkItem(state =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    this.cartItems = orderService.GetCartItems();
                }

                this.RunOnUiThread(() =>
                {
                    // An empty cart leaves Checkout unclickable; for example, the reload after
                    // deleting the last item sets Clickable back to false.
                    if (!this.cartItems.Any())
                    {
                        this.checkoutButton.Clickable = false;
                    }
                    else
                    {
                        this.checkoutButton.Clickable = true;
                    }

                    HideLoading(loading);
                    // A new adapter is built on every load instead of updating the old one, so it
                    // always wraps the current cartItems list.
                    this.cartAdapter = new CartAdapter(this, this.cartItems, GetCountryCode());
                    // Removing the handler before adding it keeps DeleteButtonTapped attached only
                    // once to this adapter.
                    this.cartAdapter.DeleteButtonTapped -= DeleteButtonTapped;
                    this.cartAdapter.DeleteButtonTapped += DeleteButtonTapped;
                    this.listView.Adapter = this.cartAdapter;
                });
            });
        }

        /// <summary>
        /// Runs the delete only after the user confirms. The reload waits behind a one-second
        /// sleep, and LoadList then shows its own loading dialog while this one is hidden right
        /// after the call.
        /// </summary>
        private void DeleteButtonTapped(CartItem cartItem)
        {
            ShowConfirmation("Delete Cart Item", "Are you sure you want to delete this item?", () =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    // Only this row's product kind is removed; the save is not awaited, so the
                    // list refresh is delayed.
                    _ = orderService.DeleteProduct(cartItem.ProductCategory);
                    AndroidX.AppCompat.App.AlertDialog loading = ShowLoading();

                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        System.Threading.Thread.Sleep(1000); // Allow the platform to update

                        this.RunOnUiThread(() =>
                        {
                            LoadList();
                            HideLoading(loading);
                        });
                    });
                }
            });
        }
    }
}
