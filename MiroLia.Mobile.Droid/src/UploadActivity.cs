/*
 * Uploads an order's photos and then submits the order. OnCreate loads the customer and order on a
 * thread-pool thread and starts UploadNextPhoto, which crops and sends print photos one at a time
 * and recurses until none remain. It then hands over to UploadNextNonPrintPhoto, which sends the
 * local images of photo blocks, canvases and framed prints in turn, recording each returned id on
 * its item. When nothing is left, UploadComplete submits the order and opens either the payment
 * confirmation or the checkout cart.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using CircularProgressBar;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Helpers;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Uploading Photos", Theme = "@style/MasterDetailTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class UploadActivity : BaseActivity
    {
        CircularProgressBar.InitCircularProgressClass initCircularProgressBar;
        Customer customer;
        /// <summary>
        /// Reloaded from the service before each upload and at completion, so it reflects ids saved
        /// by earlier steps rather than one snapshot.
        /// </summary>
        Order order;

        /// <summary>
        /// Both counts come from the order at start; the total stays fixed while UpdateProgress
        /// refreshes the uploaded count after each upload.
        /// </summary>
        int photosTotalCount = 0;
        int photosUploadedCount = 0;

        protected override int LayoutResource => Resource.Layout.activity_upload;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Keeps the screen on so the device does not sleep during a long upload.
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // The progress bar is set up before the background work is queued, so UpdateProgress
            // has it ready.
            InitializeCircleBar();

            ThreadPool.QueueUserWorkItem(async (e) =>
            {
                using (var scope = App.Container.BeginLifetimeScope())
                {
                    var orderService = App.Container.Resolve<OrderService>();
                    var customerService = App.Container.Resolve<CustomerService>();

                    // Kept in a field because every upload call and the final submission send the
                    // customer.
                    customer = customerService.GetCustomer();
                    order = orderService.GetOrder();
                    orderId = order.Id;

                    photosTotalCount = order.GetPhotosToUploadCount();
                    photosUploadedCount = order.GetPhotosAlreadyUploadedCount();

                    // Exceptions raised anywhere in the recursive upload chain surface here and
                    // show one generic message.
                    try
                    {
                        await UploadNextPhoto();
                    }
                    catch (Exception)
                    {
                        RunOnUiThread(() =>
                        {
                            ShowError("Error", "An error occured during upload.");
                        });
                    }
                }
            });
        }

        /// <summary>
        /// Uploads one print photo and then calls itself for the next. Each call asks the freshly
        /// loaded order for the next photo, so the chain ends when GetNextPhotoToUpload returns
        /// null, after which non-print items are handled.
        /// </summary>
        private async Task UploadNextPhoto()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var orderService = App.Container.Resolve<OrderService>();

                order = orderService.GetOrder();
                var photoUploadModel = order.GetNextPhotoToUpload();

                if (photoUploadModel == null)
                {
                    await UploadNextNonPrintPhoto();
                    return;
                }

                // The photo identifier is appended to the external media store's image URI to read
                // the full bitmap.
                var uri = Android.Net.Uri.WithAppendedPath(Android.Provider.MediaStore.Images.Media.ExternalContentUri, photoUploadModel.SelectedPhoto.Identifier);
                var photoImageBitmap = Android.Provider.MediaStore.Images.Media.GetBitmap(this.ContentResolver, uri);

                // The stored crop is in the original image's coordinates, so each value is scaled
                // to the decoded bitmap: a crop X of 500 on a 4000-pixel-wide original, decoded
                // 1000 pixels wide, gives 500 / 4000 × 1000 = 125. The float cast keeps the
                // division from truncating to zero.
                var cropX = (float)photoUploadModel.SelectedPhoto.CropPositionX / photoUploadModel.SelectedPhoto.OriginalImageWidth * photoImageBitmap.Width;
                var cropY = (float)photoUploadModel.SelectedPhoto.CropPositionY / photoUploadModel.SelectedPhoto.OriginalImageHeight * photoImageBitmap.Height;
                var cropW = (float)photoUploadModel.SelectedPhoto.CropRectangleWidth / photoUploadModel.SelectedPhoto.OriginalImageWidth * photoImageBitmap.Width;
                var cropH = (float)photoUploadModel.SelectedPhoto.CropRectangleHeight / photoUploadModel.SelectedPhoto.OriginalImageHeight * photoImageBitmap.Height;

                // Fractional values are truncated toward zero by the int casts.
                var croppedPhotoImageBitmap = Bitmap.CreateBitmap(photoImageBitmap, (int)cropX, (int)cropY, (int)cropW, (int)cropH);

                byte[] bitmapData;

                using (var stream = new MemoryStream())
                {
                    // JPEG at quality 100; the bytes are copied out with ToArray before the stream
                    // is disposed.
                    croppedPhotoImageBitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    bitmapData = stream.ToArray();
                }

                //memory management
                photoImageBitmap.Dispose();
                // Both bitmaps are released once the bytes are taken, since only bitmapData is
                // needed for the upload.
                croppedPhotoImageBitmap.Dispose();

                //attempt uploads retry 3 times
                await RetryHelper.RetryOnExceptionAsync<Exception>(3, TimeSpan.FromSeconds(2), async () =>
                {
                    // Sends the bytes with orderId, the print size and the media identifier;
                    // RetryHelper is given a count of 3 and a 2-second delay.
                    await orderService.UploadPhoto(bitmapData, orderId, photoUploadModel.Size, photoUploadModel.SelectedPhoto.Identifier, customer);
                });

                bitmapData = null;

                // Progress is updated after each upload, before moving on to the next photo.
                UpdateProgress();

                //recursive
                await UploadNextPhoto();
            }
        }

        /// <summary>
        /// Handles items that carry their own local image file: the first photo block without an
        /// FsPhotoId, otherwise the first such canvas, otherwise the first such framed print. Each
        /// upload writes the returned id onto that item and saves the order, so the next recursive
        /// call finds the following item. When no item lacks an id, UploadComplete runs and the
        /// chain ends.
        /// </summary>
        private async Task UploadNextNonPrintPhoto()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                // Resolved as PhotoBlockService; its GetOrder, UploadPhoto and SaveOrder are used
                // for all three item kinds.
                var orderService = App.Container.Resolve<PhotoBlockService>();

                order = orderService.GetOrder();

                PhotoBlock photoBlock = null;
                Canvas canvas = null;
                FramedPrint framedPrint = null;
                Bitmap bitmap;

                if (order.PhotoBlocks.Any(x => x.FsPhotoId == null))
                {
                    photoBlock = order.PhotoBlocks.FirstOrDefault(x => x.FsPhotoId == null);
                    // The file is decoded from its local path rather than from the media store.
                    bitmap = BitmapFactory.DecodeFile(photoBlock.LocalFilePath);
                }
                else if (order.Canvases.Any(x => x.FsPhotoId == null))
                {
                    canvas = order.Canvases.FirstOrDefault(x => x.FsPhotoId == null);
                    bitmap = BitmapFactory.DecodeFile(canvas.LocalFilePath);
                }
                else if (order.FramedPrints.Any(x => x.FsPhotoId == null))
                {
                    framedPrint = order.FramedPrints.FirstOrDefault(x => x.FsPhotoId == null);
                    bitmap = BitmapFactory.DecodeFile(framedPrint.LocalFilePath);
                }
                else
                {
                    UploadComplete();
                    return;
                }

                byte[] bitmapData;

                using (var stream = new MemoryStream())
                {
                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                    bitmapData = stream.ToArray();
                }

                //memory management
                bitmap.Dispose();

                await RetryHelper.RetryOnExceptionAsync<Exception>(3, TimeSpan.FromSeconds(2), async () =>
                {
                    // This upload takes only the bytes and the customer, and returns the id that
                    // marks the item as done.
                    var fsPhotoId = await orderService.UploadPhoto(bitmapData, customer);

                    if (photoBlock != null)
                    {
                        photoBlock.FsPhotoId = fsPhotoId;
                    }
                    else if (canvas != null)
                    {
                        canvas.FsPhotoId = fsPhotoId;
                    }
                    else if (framedPrint != null)
                    {
                        framedPrint.FsPhotoId = fsPhotoId;
                    }

                    // Saving inside the retried block persists the id only after the upload
                    // returns; without it the next call would reload the order, find the same item
                    // still lacking an id and upload it again.
                    orderService.SaveOrder(order);
                });

                bitmapData = null;

                UpdateProgress();

                //recursive
                await UploadNextNonPrintPhoto();
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread so the server calls stay off the UI thread, and navigation
        /// is marshalled back with RunOnUiThread.
        /// </summary>
        public void UploadComplete()
        {
            ThreadPool.QueueUserWorkItem(async (state) =>
            {
                try
                {
                    using (var scope = App.Container.BeginLifetimeScope())
                    {
                        var orderService = App.Container.Resolve<OrderService>();
                        var customerService = App.Container.Resolve<CustomerService>();

                        await orderService.SubmitOrderToServer(orderId, customer, customerService.GetAddress(), GetCountryCode());
                        // Re-read after submission, so the total and FsOrderId checks below use
                        // the order as the service holds it now.
                        order = orderService.GetOrder();

                        // A zero total skips payment: the order is marked complete on the server
                        // and the confirmation screen opens with orderId; any other total leads to
                        // the checkout cart.
                        if (order.GetTotal() == 0)
                        {
                            await orderService.SetOrderAsComplete(customer, order.FsOrderId.Value, orderId);
                        }

                        RunOnUiThread(() =>
                        {
                            if (order.GetTotal() == 0)
                            {
                                var intent = new Intent(this, typeof(PaymentConfirmedActivity));
                                intent.PutExtra("orderId", orderId);
                                StartActivityForResult(intent, 0);
                            }
                            else
                            {
                                var intent = new Intent(this, typeof(CheckoutCartActivity));
                                StartActivityForResult(intent, 0);
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    RunOnUiThread(() =>
                    {
                        ShowError("Opps!", ex.Message);
                    });
                }
            });
        }

        private void UpdateProgress()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var orderService = App.Container.Resolve<OrderService>();

                order = orderService.GetOrder();
                photosUploadedCount = order.GetPhotosAlreadyUploadedCount();
            }

            // Percentage of photos done: 3 uploaded of 12 gives 3 / 12 × 100 = 25. The float cast
            // avoids integer division, and the int cast when setting the bar drops any fraction.
            double normalizedProgress = (((float)photosUploadedCount / photosTotalCount) * 100);

            RunOnUiThread(() =>
            {
                initCircularProgressBar.setProgress((int)normalizedProgress);
            });
        }

        private void InitializeCircleBar()
        {
            initCircularProgressBar = (CircularProgressBar.InitCircularProgressClass)FindViewById(Resource.Id.circular_progress_bar);
            // Both the wrapper and the inner bar use a maximum of 100, so the percentage from
            // UpdateProgress maps straight onto the bar.
            initCircularProgressBar.setMax(100);
            initCircularProgressBar.ClearAnimation();
            initCircularProgressBar.setTextSize(24);
            initCircularProgressBar.setTextColor(Android.Graphics.Color.ParseColor("#666666"));
            initCircularProgressBar.setTextTypeFaceBold();
            initCircularProgressBar.setProgress(0);
            initCircularProgressBar.getCircularProgressBar().setCircleWidth(40);
            initCircularProgressBar.getCircularProgressBar().setMax(100);
            initCircularProgressBar.getCircularProgressBar().setPrimaryColor(Android.Graphics.Color.ParseColor("#d20182"));
            initCircularProgressBar.getCircularProgressBar().setBackgroundColor(Android.Graphics.Color.ParseColor("#CCCCCC"));
        }
    }
}
