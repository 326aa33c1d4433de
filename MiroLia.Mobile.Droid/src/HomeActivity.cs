/*
 * Runs the home screen: a navigation drawer, a cart button with a count badge, and a list of
 * product categories that opens the ordering flow for the tapped category. OnCreate wires the
 * views and drawer icon, then loads the categories enabled for the current country on a
 * thread-pool thread and binds HomeAdapter on the UI thread once they arrive. OnResume refreshes
 * the cart badge the same way each time the screen comes to the front. OnCreate also subscribes to
 * push topics, creates the notification channel and starts a Branch link session, whose callbacks
 * here only write to the console. HomeAdapter turns each ProductCategory into a row with an image
 * and a title.
 */
using System;
using System.Collections.Generic;

using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Gms.Common;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Util;

using Square.Picasso;

using Google.Android.Material.Navigation;

using Firebase.Iid;
using Firebase.Messaging;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.Entities;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using System.Threading;
using Android.Content.PM;
using BranchXamarinSDK;
using Newtonsoft.Json;
namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// With LaunchMode SingleInstance, a link matching any of the three filters reaches the
    /// existing instance through OnNewIntent instead of creating a second one; the ScreenSize and
    /// Orientation flags keep the activity alive rather than recreating it when those change.
    /// </summary>
    [Activity(Label = "", Icon = "@mipmap/ic_launcher", Theme = "@style/MasterDetailTheme", LaunchMode = LaunchMode.SingleInstance, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter(new[] { Intent.ActionView },
             Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
             DataScheme = "mirolia",
             DataHost = "open"
    )]
    [IntentFilter(new[] { Intent.ActionView },
             Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
             DataScheme = "https",
             DataHost = "mirolia.app.link"
    )]
    [IntentFilter(new[] { Intent.ActionView },
             Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
             DataScheme = "https",
             DataHost = "mirolia-alternate.app.link"
    )]

    public class HomeActivity : BaseActivity, IBranchSessionInterface
    {
        // These view references are looked up once in OnCreate and used by the handlers for the
        // rest of the activity's life.
        private DrawerLayout drawerLayout;
        private NavigationView navigationView;
        private ListView listView;
        private ImageButton cartButton;

        // Written on a worker thread in OnResume and read afterwards inside the RunOnUiThread
        // callback that sets the badge.
        private int cartCount;
        private TextView badgeTextView;

        // Stays null until the background load in OnCreate assigns it; the list's click handler is
        // attached only after that assignment, so taps always index into a filled list.
        IList<ProductCategory> productCategories;
        // Id of the channel that CreateNotificationChannel registers on Android 8.0 and later;
        // notifications posted with this id are shown under that channel.
        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        protected override int LayoutResource => Resource.Layout.activity_home;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            cartButton = FindViewById<ImageButton>(Resource.Id.cartButton);
            badgeTextView = FindViewById<TextView>(Resource.Id.badgeTextView);
            // The badge starts hidden and is only shown once OnResume finds a cart count above
            // zero.
            badgeTextView.Visibility = ViewStates.Invisible;
            View navHeader = navigationView.InflateHeaderView(Resource.Layout.nav_header);

            navigationView.NavigationItemSelected += NavigationView_NavigationItemSelected;

            // Converts 32 dp to pixels for this screen's density, so on a density of 3.0 the menu
            // icon is scaled to 96 by 96 pixels.
            int iconHeight = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 32f, Resources.DisplayMetrics);

            // The cast requires icon_menu to resolve to a bitmap drawable; the copy is scaled to a
            // square of iconHeight with filtering turned off.
            using (var icon = Resources.GetDrawable(Resource.Drawable.icon_menu, Theme))
            using (var bitmap = ((BitmapDrawable)icon).Bitmap)
            using (var scaled = Bitmap.CreateScaledBitmap(bitmap, iconHeight, iconHeight, false))
            using (var drawable = new BitmapDrawable(Resources, scaled))
            {
                SupportActionBar.SetHomeAsUpIndicator(drawable);
            }
            // Showing the home-as-up slot puts the scaled menu icon in the toolbar;
            // OnOptionsItemSelected turns a tap on it into opening the drawer.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(false);

            cartButton.Click += CartButton_Click;

            listView = FindViewById<ListView>(Resource.Id.listView);

            // The handle returned here must be passed back to HideLoading once the work finishes.
            var loading = ShowLoading();

            // Settings are fetched off the UI thread; code after the await can resume on any
            // thread, so all view changes are pushed back through RunOnUiThread.
            ThreadPool.QueueUserWorkItem(async e =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var referenceDataService = App.Container.Resolve<ReferenceDataService>();

                    var appSettings = await referenceDataService.GetAppSettings(this.GetCountryCode());

                    // The same country code is used again to pick which categories are enabled for
                    // that country.
                    productCategories = appSettings.GetEnabledProductCategories(this.GetCountryCode());
                }

                RunOnUiThread(() =>
                {
                    HideLoading(loading);

                    // The click handler is attached only here, after productCategories is set, so
                    // a tap can never reach a null list.
                    listView.ItemClick += ListView_ItemClick;
                    listView.Adapter = new HomeAdapter(this, productCategories);
                });
            });

            IsPlayServicesAvailable();
            // The channel has to exist before notifications can be shown on Android 8.0 and later,
            // so it is created on every start.
            CreateNotificationChannel();

            // Subscribing to both topics means a message sent to either one reaches this install.
            FirebaseMessaging.Instance.SubscribeToTopic("all_users");
            FirebaseMessaging.Instance.SubscribeToTopic("android_users");
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            // The key comes from string resources; passing this as the callback makes
            // InitSessionComplete or SessionRequestError receive the session result.
            BranchAndroid.Init(this, Resources.GetString(Resource.String.branch_key), this);
          

        }

        // Runs after OnCreate and again every time the screen comes back, for example from
        // CartActivity, so the badge reflects any change made there.
        protected override void OnResume()
        {
            base.OnResume();

            var loading = ShowLoading();

            ThreadPool.QueueUserWorkItem(e =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    // The count is read synchronously here on the worker thread, never on the UI
                    // thread.
                    cartCount = orderService.GetCartCount();
                }

                RunOnUiThread(() =>
                {
                    HideLoading(loading);

                    // A count of 3 shows "3" on the badge; a count of zero or less hides it.
                    if (cartCount > 0)
                    {
                        badgeTextView.Text = cartCount.ToString();
                        badgeTextView.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        badgeTextView.Visibility = ViewStates.Invisible;
                    }
                });
            });
        }

        private void CartButton_Click(object sender, System.EventArgs e)
        {
            var intent = new Intent(this, typeof(CartActivity));
            // The cart opens with request code 0, like the category screens; the badge is
            // refreshed by OnResume when the user returns.
            StartActivityForResult(intent, 0);
        }

        private void NavigationView_NavigationItemSelected(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        
        {
            // The drawer is closed first so it is not left open behind the screen or dialog the
            // chosen item brings up.
            drawerLayout.CloseDrawers();

            switch (e.MenuItem.ItemId)
            {
                // Choosing Home does nothing beyond closing the drawer, since this activity is
                // already showing.
                case Resource.Id.homeNavigation:
                    break;
                case Resource.Id.cartNavigation:
                    StartActivity(typeof(CartActivity));
                    break;
                case Resource.Id.faqNavigation:
                    StartActivity(typeof(PricingActivity));
                    break;
                case Resource.Id.contactUsNavigation:
                    SendEmail();
                    break;
                case Resource.Id.signOutNavigation:
                    // Sign-out runs synchronously on the UI thread and this activity stays open
                    // afterwards.
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        CustomerService customerService = App.Container.Resolve<CustomerService>();
                        customerService.SignOut();
                    }
                    // ShowError is reused to display the sign-out confirmation message.
                    ShowError("Succes", "You have successfully sign out.");
                    break;
            }
        }

        // Opens a mail chooser addressed to support, with the device model and app version code in
        // the subject, e.g. "MiroLia Android Pixel 5 v42".
        private void SendEmail()
        {
            var emailIntent = new Intent(Intent.ActionSend);
            emailIntent.PutExtra(Intent.ExtraEmail, new string[] { "support@photo-shop.example" });
            var version = Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Application.Context.ApplicationContext.PackageName, 0).VersionCode.ToString();
            var appVersion = "Android " + Build.Model + " v" + version;
            emailIntent.PutExtra(Intent.ExtraSubject, "MiroLia " + appVersion);
            // The message/rfc822 type narrows the chooser to apps that handle email.
            emailIntent.SetType("message/rfc822");
            StartActivity(Intent.CreateChooser(emailIntent, "Send email"));
        }

        void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // A list position maps straight into productCategories because HomeAdapter was built
            // from the same list in the same order.
            switch (productCategories[e.Position])
            {
                // Photo prints need an order before the size screen opens, so one is saved first
                // on a worker thread and its id is passed on; the other categories open their
                // screens directly with no order id.
                case ProductCategory.PhotoPrint:
                    var loading = ShowLoading();
                    ThreadPool.QueueUserWorkItem(state =>
                    {
                        using (var scope = App.Container.BeginLifetimeScope())
                        {
                            var orderService = App.Container.Resolve<OrderService>();
                            // The initial order records the device name and country code.
                            var order = orderService.SaveInitialOrder(DeviceHelper.GetDeviceName(this), this.GetCountryCode());

                            RunOnUiThread(() =>
                            {
                                HideLoading(loading);
                                var intent = new Intent(this, typeof(PhotoSizeActivity));
                                // The "orderId" extra is carried forward screen by screen:
                                // PhotoSizeActivity passes it to SelectAlbumActivity, which passes
                                // it to SelectPhotosActivity.
                                intent.PutExtra("orderId", order.Id);
                                StartActivityForResult(intent, 0);
                            });
                        }
                    });
                    break;
                case ProductCategory.FramedPrint:
                    var frameIntent = new Intent(this, typeof(FramedPrintListActivity));
                    StartActivityForResult(frameIntent, 0);
                    break;
                case ProductCategory.PhotoBlock:
                    var photoBlockIntent = new Intent(this, typeof(PhotoBlockDetailActivity));
                    StartActivityForResult(photoBlockIntent, 0);
                    break;
                case ProductCategory.Canvas:
                    var canvasIntent = new Intent(this, typeof(CanvasDetailActivity));
                    StartActivityForResult(canvasIntent, 0);
                    break;
                // Any category without a case here ignores the tap.
                default:
                    break;
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            // The action bar reports a tap on its home slot, which holds the menu icon, with this
            // system id.
            if (id == Android.Resource.Id.Home)
            {
                drawerLayout.OpenDrawer(AndroidX.Core.View.GravityCompat.Start);
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnNewIntent(Intent intent)
        {
            // Storing the new intent lets later reads of Intent see the latest link, because
            // SingleInstance delivers repeat launches here instead of creating a new activity.
            this.Intent = intent;
        }

        // Session-success callback from Branch; the link parameters are only logged as JSON and
        // trigger no navigation.
        public void InitSessionComplete(Dictionary<string, object> data)
        {
            System.Console.WriteLine("My Link Data: " + JsonConvert.SerializeObject(data));
        }

        // Session-failure callback from Branch; the error code and message are logged and the
        // screen carries on.
        public void SessionRequestError(BranchError error)
        {
            // error handling
            System.Console.WriteLine("Branch session initialization error: " + error.ErrorCode);
            System.Console.WriteLine(error.ErrorMessage);
        }

        // Returns true only when Play services reports Success; any other status, such as missing,
        // outdated or disabled, gives false.
        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailabilityLight.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
            {
                return false;
            }
            else
            {
                return true;
            }


        }

        void CreateNotificationChannel()
        {
            // The channel API exists only from Android 8.0 (API 26), so earlier versions return
            // without doing anything.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are not in the Support Library.
                return;
            }

            // Creating a channel whose id already exists does not add a second one, so calling
            // this on every OnCreate is allowed.
            var channel = new NotificationChannel(CHANNEL_ID, "FCM Notifications", NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(channel);
        }
    }

    /// <summary>
    /// Exposes the category list to the home ListView; rows are identified by position alone, since
    /// GetItem returns null and GetItemId returns the position.
    /// </summary>
    public class HomeAdapter : BaseAdapter
    {
        Activity context;
        readonly IList<ProductCategory> productCategories;
        public HomeAdapter(Activity context, IList<ProductCategory> productCategories)
            : base()
        {
            this.context = context;
            this.productCategories = productCategories;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The adapter keeps a reference to the caller's list rather than a copy, so Count follows
        /// that list.
        /// </summary>
        public override int Count => productCategories.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            convertView = context.LayoutInflater.Inflate(Resource.Layout.item_home, null);
            var imageView = convertView.FindViewById<ImageView>(Resource.Id.imageView);
            var titleText = convertView.FindViewById<TextView>(Resource.Id.titleText);
            var listViewFrame = convertView.FindViewById<LinearLayout>(Resource.Id.listviewFrame);

            listViewFrame.SetBackgroundResource(Resource.Drawable.ListviewGradient);
            // Clips the row's children to the outline of the gradient background set just above.
            listViewFrame.ClipToOutline = true;
            imageView.SetBackgroundResource(Resource.Drawable.ListviewImageBackground);
            // A category with no case below keeps resource id 0 and an empty title.
            int resourceId = 0;
            string title = "";
            switch (productCategories[position])
            {
                case ProductCategory.PhotoPrint:
                    resourceId = Resource.Drawable.category_photoprints;
                    title = "Photo Prints";
                    break;
                case ProductCategory.FramedPrint:
                    resourceId = Resource.Drawable.category_frame;
                    title = "Framed Prints";
                    break;
                case ProductCategory.PhotoBlock:
                    resourceId = Resource.Drawable.category_photoblock;
                    title = "Photo Blocks";
                    break;
                case ProductCategory.Canvas:
                    resourceId = Resource.Drawable.category_canvas;
                    title = "Premium Canvas Prints";
                    break;
            }

            // Picasso loads the category drawable into the image view, doing the work off the main
            // thread.
            Picasso.With(context).Load(resourceId).Into(imageView);
            imageView.ClipToOutline = true;

            titleText.Text = title;
            return convertView;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns null, so code using this adapter must work from the position.
            return null;
        }
    }
}
