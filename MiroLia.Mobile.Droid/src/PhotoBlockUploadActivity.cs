/*
 * Uploads the current order's local photos for one product category, set by the productCategory
 * extra, and shows percent done on a circular progress bar. OnCreate loads the customer and order
 * on a pool thread, counts total and already-uploaded items, then calls UploadNextPhoto. That
 * method uploads the first item still lacking an FsPhotoId, saves the order, updates progress and
 * calls itself until none is left. UploadComplete then submits the order through the category's
 * service and opens PaymentConfirmedActivity for a zero total or PaymentActivity otherwise. Items
 * that already have an FsPhotoId are skipped, so a new run picks up where an earlier one stopped.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Helpers;
using MiroLia.Moblile.Shared.Services;
using Canvas = MiroLia.Moblile.Shared.Entities.Canvas;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Uploading Photos", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
	public class PhotoBlockUploadActivity : BaseActivity
	{		
        private CircularProgressBar.InitCircularProgressClass initCircularProgressBar;
        private Customer customer;
        private Order order;
        /// <summary>
        /// Fixed at start from the order; it is the denominator for progress.
        /// </summary>
        private int photosTotalCount;
        /// <summary>
        /// Seeded in OnCreate, then recomputed from the saved order after each upload.
        /// </summary>
        private int photosUploadedCount;
        private ProductCategory productCategory;

        protected override int LayoutResource => Resource.Layout.activity_photo_block_upload;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The extra decides which collection every method below works on; a missing extra
            // gives the enum's zero value.
            this.productCategory = (ProductCategory)this.Intent.GetIntExtra("productCategory", 0);

            // Keeps the screen on so the device does not sleep during a long upload run.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            InitializeCircleBar();

            ThreadPool.QueueUserWorkItem(async e =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    var customerService = App.Container.Resolve<CustomerService>();
                    customer = customerService.GetCustomer();
                    order = orderService.GetOrder();

                    if (this.productCategory == ProductCategory.PhotoBlock)
                    {
                        photosTotalCount = order.PhotoBlocks.Count();
                        // Counting photos that already have an FsPhotoId carries earlier work
                        // forward. For example, with 2 of 5 done before, the next upload makes the
                        // count 3 and the bar 60%.
                        photosUploadedCount = order.PhotoBlocks.Count(x => x.FsPhotoId != null);
                    }
                    else if (this.productCategory == ProductCategory.Canvas)
                    {
                        photosTotalCount = order.Canvases.Count();
                        photosUploadedCount = order.Canvases.Count(x => x.FsPhotoId != null);
                    }
                    else if (this.productCategory == ProductCategory.FramedPrint)
                    {
                        photosTotalCount = order.FramedPrints.Count();
                        photosUploadedCount = order.FramedPrints.Count(x => x.FsPhotoId != null);
                    }

                    // Any exception from the whole recursive upload chain ends here with a generic
                    // error and no further uploads. That includes one that outlasts the retry
                    // helper.
                    try
                    {
                        await UploadNextPhoto();
                    }
                    catch (Exception)
                    {
                        this.RunOnUiThread(() =>
                        {
                            ShowError("Error", "An error occured during upload.");
                        });
                    }
                }
            });
        }
		
		/// <summary>
		/// Reloads the order on every call, so the pick reflects the last save. It takes the first
		/// item in the category with no FsPhotoId, or calls UploadComplete and stops when none is
		/// left. Each photo adds one level of recursion, and each level holds its lifetime scope
		/// until the chain ends.
		/// </summary>
		private async Task UploadNextPhoto()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var orderService = App.Container.Resolve<PhotoBlockService>();
                this.order = orderService.GetOrder();

                PhotoBlock photoBlock = null;
                Canvas canvas = null;
                FramedPrint framedPrint = null;
                Bitmap bitmap = null;

                if (this.productCategory == ProductCategory.PhotoBlock)
                {
                    photoBlock = order.PhotoBlocks.FirstOrDefault(x => x.FsPhotoId == null);
                    if (photoBlock == null)
                    {
                        UploadComplete();
                        return;
                    }

                    bitmap = BitmapFactory.DecodeFile(photoBlock.LocalFilePath);
                }
                else if (this.productCategory == ProductCategory.Canvas)
                {
                    canvas = order.Canvases.FirstOrDefault(x => x.FsPhotoId == null);
                    if (canvas == null)
                    {
                        UploadComplete();
                        return;
                    }

                    bitmap = BitmapFactory.DecodeFile(canvas.LocalFilePath);
                }
                else if (this.productCategory == ProductCategory.FramedPrint)
                {
                    framedPrint = order.FramedPrints.FirstOrDefault(x => x.FsPhotoId == null);
                    if (framedPrint == null)
                    {
                        UploadComplete();
                        return;
                    }

                    bitmap = BitmapFactory.DecodeFile(framedPrint.LocalFilePath);
                }

                byte[] bitmapData;
                using (var stream = new System.IO.MemoryStream())
                {
                    // Re-encodes the photo as JPEG at quality 100 whatever the source file's
                    // format; these bytes, not the file, are what gets uploaded.
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    bitmapData = stream.ToArray();
                }

                // Frees the native bitmap memory before the upload and the next photo are decoded,
                // since the recursion keeps this frame alive.
                bitmap.Dispose();

                // The upload, the FsPhotoId assignment and the save run together inside the retry,
                // so an id is written only after UploadPhoto returns one.
                await RetryHelper.RetryOnExceptionAsync<System.Exception>(3, TimeSpan.FromSeconds(2), async () =>
                {
                    int fsFileId = await orderService.UploadPhoto(bitmapData, customer);

                    if (this.productCategory == ProductCategory.PhotoBlock)
                    {
                        photoBlock.FsPhotoId = fsFileId;
                        
                    } else if (this.productCategory == ProductCategory.Canvas)
                    {
                        canvas.FsPhotoId = fsFileId;
                    } else if (this.productCategory == ProductCategory.FramedPrint)
                    {
                        framedPrint.FsPhotoId = fsFileId;
                    }

                    // Saving after every photo records progress, which lets UpdateProgress and any
                    // later run see this item as done.
                    orderService.SaveOrder(order);
                });

                bitmapData = null;
                UpdateProgress();

                // The item just saved now has an FsPhotoId, so the next call picks a different
                // one; without the save, the same photo would be uploaded again.
                await UploadNextPhoto();
            }
        }
        
        /// <summary>
        /// Moves to a pool thread for the network submit. Each category calls its own service's
        /// submit with the activity's orderId, the customer and the stored address, then reloads
        /// the order to read its total.
        /// </summary>
        public void UploadComplete()
        {
            ThreadPool.QueueUserWorkItem(async state =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var customerService = App.Container.Resolve<CustomerService>();

                        if (this.productCategory == ProductCategory.PhotoBlock)
                        {
                            var orderService = App.Container.Resolve<PhotoBlockService>();
                            await orderService.SubmitOrderToServer(orderId, customer, customerService.GetAddress());
                            this.order = orderService.GetOrder();
                        } else if (this.productCategory == ProductCategory.Canvas)
                        {
                            var orderService = App.Container.Resolve<CanvasService>();
                            await orderService.SubmitCanvasOrderToServer(orderId, customer, customerService.GetAddress());
                            this.order = orderService.GetOrder();
                        } else if (this.productCategory == ProductCategory.FramedPrint)
                        {
                            var orderService = App.Container.Resolve<FramedPrintService>();
                            await orderService.SubmitOrderToServer(orderId, customer, customerService.GetAddress());
                            this.order = orderService.GetOrder();
                        }

                        // Handle FREE orders
                        if (this.order.GetTotal() == 0)
                        {
                            // A zero total is marked complete on the server here, so the
                            // confirmation screen opens with no payment step.
                            var orderService = App.Container.Resolve<OrderService>();
                            await orderService.SetOrderAsComplete(customer, (int)order.FsOrderId, orderId);
                        }

                        this.RunOnUiThread(() =>
                        {
                            // If the order price is 0, there is nothing to pay
                            if (this.order.GetTotal() == 0)
                            {
                                Intent intent = new Intent(this, typeof(PaymentConfirmedActivity));
                                intent.PutExtra("orderId", orderId);
                                StartActivityForResult(intent, 0);
                            }
                            else
                            {
                                // The payment screen gets the same orderId; PaymentActivity uses
                                // it to choose which order to charge.
                                Intent intent = new Intent(this, typeof(PaymentActivity));
                                intent.PutExtra("orderId", orderId);
                                StartActivityForResult(intent, 0);
                            }
                        });
                    }
                }
                catch (System.Exception ex)
                {
                    this.RunOnUiThread(() =>
                    {
                        ShowError("Opps!", ex.Message);
                    });
                }
            });
        }

        /// <summary>
        /// Recomputes the uploaded count with the order's own counting helpers on a freshly loaded
        /// order, against the total fixed in OnCreate.
        /// </summary>
        private void UpdateProgress()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var orderService = App.Container.Resolve<OrderService>();
                order = orderService.GetOrder();

                if (this.productCategory == ProductCategory.PhotoBlock)
                {
                    photosUploadedCount = order.GetPhotoBlocksAlreadyUploadedCount();
                }
                else if (this.productCategory == ProductCategory.Canvas)
                {
                    photosUploadedCount = order.GetCanvasesAlreadyUploadedCount();
                } else if (this.productCategory == ProductCategory.FramedPrint)
                {
                    photosUploadedCount = order.GetFramedPrintsAlreadyUploadedCount();
                }
            }

            // Percent done as a float ratio. For example, 3 of 4 uploaded gives 0.75 * 100 = 75,
            // which the int cast truncates when shown.
            double normalizedProgress = ((float)photosUploadedCount / photosTotalCount) * 100;
            this.RunOnUiThread(() =>
            {
                initCircularProgressBar.setProgress((int) normalizedProgress);
            });
        }
		
		private void InitializeCircleBar()
        {
			initCircularProgressBar = (CircularProgressBar.InitCircularProgressClass) this.FindViewById(Resource.Id.initCircularProgressBar);
            // The wrapper and its inner bar both get a maximum of 100, matching the percent
            // computed in UpdateProgress.
            initCircularProgressBar.setMax(100);
            initCircularProgressBar.ClearAnimation();
            initCircularProgressBar.setTextSize(24);
            initCircularProgressBar.setTextColor(Color.ParseColor("#666666"));
            initCircularProgressBar.setTextTypeFaceBold();
            initCircularProgressBar.setProgress(0);
            initCircularProgressBar.getCircularProgressBar().setCircleWidth(40);
            initCircularProgressBar.getCircularProgressBar().setMax(100);
            initCircularProgressBar.getCircularProgressBar().setPrimaryColor(Color.ParseColor("#d20182"));
            initCircularProgressBar.getCircularProgressBar().setBackgroundColor(Color.ParseColor("#CCCCCC"));
        }
	}
}
