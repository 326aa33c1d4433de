/*
 * Binds the order's selected photos to rows, each with a thumbnail, a delete button, an
 * add-more-sizes button and one quantity row per print size. Delete, decrease and increase share
 * one path: show loading, then on a thread-pool thread load the order, change it, save it and
 * rebuild SelectedPhotos from the saved order. Back on the UI thread, the path swaps the adapter's
 * list, calls NotifyDataSetChanged and hides loading. Handlers find their target through Tags
 * written in GetView: the photo identifier, the row position, or "identifier_size". The context
 * must be a BaseActivity, because the handlers cast it to call ShowLoading and read orderId.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Autofac;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using MiroLia.Moblile.Shared.ViewModels;

namespace MiroLia.Mobile.Droid.Activities
{
    public class SelectedPrintsReviewAdapter : BaseAdapter<SelectedPhotosViewModel.SelectedPhotoViewModel>
    {
        private readonly Activity context;
        /// <summary>
        /// This list is replaced as a whole after each saved change rather than edited in place,
        /// and the replacement happens only on the UI thread.
        /// </summary>
        private IList<SelectedPhotosViewModel.SelectedPhotoViewModel> selectedPhotoViewModels;
        private BitmapProvider bitmapProvider;

        public SelectedPrintsReviewAdapter(Activity context, IList<SelectedPhotosViewModel.SelectedPhotoViewModel> selectedPhotoViewModels)
        {
            this.context = context;
            this.selectedPhotoViewModels = selectedPhotoViewModels;
            this.bitmapProvider = new BitmapProvider();
        }

        public override SelectedPhotosViewModel.SelectedPhotoViewModel this[int position] => this.selectedPhotoViewModels[position];

        public override int Count => this.selectedPhotoViewModels.Count;

        public override long GetItemId(int position)
        {
            // Row ids are simply positions, so an id does not follow a photo when rows are
            // removed.
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            OrderItemViewHolder orderItemViewHolder = null;
            SelectedPhotosViewModel.SelectedPhotoViewModel item = selectedPhotoViewModels[position];

            System.Console.WriteLine("position: " + position);

            // A holder is built only for a freshly inflated row. A recycled row brings its holder
            // back through its Tag.
            if (convertView == null)
            {
                convertView = this.context.LayoutInflater.Inflate(Resource.Layout.item_selected_prints_review_row, null);
                orderItemViewHolder = new OrderItemViewHolder
                {
                    ImageView = convertView.FindViewById<ImageView>(Resource.Id.printsReviewImageView),
                    AddMoreSizesButton = convertView.FindViewById<Button>(Resource.Id.addMoreSizesButton),
                    DeleteItemButton = convertView.FindViewById<ImageButton>(Resource.Id.deleteItemButton),
                    LinearLayout = convertView.FindViewById<LinearLayout>(Resource.Id.printSizeLinearLayout),
                };

                convertView.Tag = orderItemViewHolder;

            }
            else
            {
                orderItemViewHolder = convertView.Tag as OrderItemViewHolder;
            }

            // Tags are rewritten on every bind because a recycled row may have shown a different
            // photo or position.
            orderItemViewHolder.DeleteItemButton.Tag = item.Identifier;
            // Removing the handler before adding it keeps exactly one subscription on a recycled
            // button. Without the removal, each rebind would add another handler, and one tap
            // would save several changes.
            orderItemViewHolder.DeleteItemButton.Click -= DeleteItemButton_Click;
            orderItemViewHolder.DeleteItemButton.Click += DeleteItemButton_Click;

            orderItemViewHolder.AddMoreSizesButton.Tag = position;
            orderItemViewHolder.AddMoreSizesButton.Click -= AddMoreSizesButton_Click;
            orderItemViewHolder.AddMoreSizesButton.Click += AddMoreSizesButton_Click;
            orderItemViewHolder.ImageView.SetImageBitmap(null);

            // This clears the size rows and spacer from the previous bind, since each bind adds
            // them all again.
            orderItemViewHolder.LinearLayout.RemoveAllViews();
            // The identifier is parsed as a long for the thumbnail lookup, so an identifier that
            // is not numeric throws a FormatException here.
            orderItemViewHolder.ImageView.SetImageBitmap(this.bitmapProvider.GetThumbnailForImageId(long.Parse(item.Identifier), this.context.ContentResolver));
            
            
            foreach (var size in item.Sizes)
            {
                View view = context.LayoutInflater.Inflate(Resource.Layout.item_selected_prints_review_quantities, null);

                // Each size row is tagged with its size, so a repeated size is shown only once.
                // For example, sizes [size6x4, size6x4] give a single row showing the first
                // quantity.
                if (orderItemViewHolder.LinearLayout.FindViewWithTag(size.Size) == null)
                {
                    TextView printDescriptionTextView = view.FindViewById<TextView>(Resource.Id.printSizeDescriptionTextView);
                    printDescriptionTextView.Text = PrintSizeCode.GetDisplaySize(size.Size);
                    TextView quantityTextView = view.FindViewById<TextView>(Resource.Id.printQuantityTextView);
                    quantityTextView.Text = size.Quantity.ToString();
                    quantityTextView.Tag = quantityTextView;
                    ImageButton decreaseQty = view.FindViewById<ImageButton>(Resource.Id.decreasePrintQuantityImageButton);
                    // This gives tags such as "1234_size6x4", which the quantity handlers split at
                    // '_' into ["1234", "size6x4"]. That split relies on neither part containing
                    // another underscore.
                    decreaseQty.Tag = item.Identifier + "_" + size.Size;
                    decreaseQty.Click -= DecreaseQtyButton_Click;
                    decreaseQty.Click += DecreaseQtyButton_Click;
                    ImageButton increaseQty = view.FindViewById<ImageButton>(Resource.Id.increasePrintQuantityImageButton);
                    increaseQty.Tag = item.Identifier + "_" + size.Size;
                    increaseQty.Click -= IncreaseQtyButton_Click;
                    increaseQty.Click += IncreaseQtyButton_Click;
                    // Setting this tag is what the FindViewWithTag duplicate check above looks
                    // for.
                    view.Tag = size.Size;
                    orderItemViewHolder.LinearLayout.AddView(view);
                }
            }

            // A spacer with a 50-pixel minimum height is added last, below the size rows.
            View spacing = new View(this.context);
            spacing.SetMinimumHeight(50);
            orderItemViewHolder.LinearLayout.AddView(spacing);

            return convertView;
        }

        private void DeleteItemButton_Click(object sender, EventArgs e)
        {
            var activity = this.context as BaseActivity;

            // The order is changed only if the user confirms. Declining leaves the list untouched.
            activity.ShowConfirmation("Delete Photo", "Are you sure you want to delete this photo and all selected sized for this photo?", () =>
                {
                    var loadingView = activity.ShowLoading();
                    ThreadPool.QueueUserWorkItem(async delegate (object state)
                    {
                        using (App.Container.BeginLifetimeScope())
                        {
                         
                            OrderService orderService = App.Container.Resolve<OrderService>();
                            Order order = orderService.GetOrder();
                            // All prints for the photo whose identifier was stored on the tapped
                            // delete button are removed before the order is saved.
                            order.RemovePhotoPrintsByIdentifier(((sender as ImageButton).Tag).ToString());
                            order = await orderService.SaveOrder(order);
                            // The list is read here and swapped in on the UI thread, together
                            // with NotifyDataSetChanged.
                            var selectedPhotos = order.GetSelectedPhotosView().SelectedPhotos;
                            
                            this.context.RunOnUiThread(() =>
                            {
                                this.selectedPhotoViewModels = selectedPhotos;
                                NotifyDataSetChanged();
                                activity.HideLoading(loadingView);
                            });
                        }
                    });
                  
                });
        }

        private void DecreaseQtyButton_Click(object sender, EventArgs e)
        {
            var activity = this.context as BaseActivity;


            var loadingView = activity.ShowLoading();

            // The tag is split back into the identifier and the size code that GetView joined with
            // '_'.
            var values = ((sender as ImageButton).Tag).ToString().Split("_");
            var identifier = values[0];
            var printSize = values[1];
            ThreadPool.QueueUserWorkItem(async delegate (object state)
            {
                using (App.Container.BeginLifetimeScope())
                {
                    OrderService orderService = App.Container.Resolve<OrderService>();
                    Order order = orderService.GetOrder();
                    // Lowers the quantity of this size for this photo by one. The list is then
                    // rebuilt from the saved order, so the row shows whatever Order kept.
                    order.AdjustPhotoPrintSizeQuantity(printSize, identifier, -1);
                    order = await orderService.SaveOrder(order);
                    var selectedPhotos = order.GetSelectedPhotosView().SelectedPhotos;

                    this.context.RunOnUiThread(() =>
                    {
                        this.selectedPhotoViewModels = selectedPhotos;
                        NotifyDataSetChanged();
                        activity.HideLoading(loadingView);
                    });
                }
            });
        }

        private void IncreaseQtyButton_Click(object sender, EventArgs e)
        {
            var activity = this.context as BaseActivity;

            var loadingView = activity.ShowLoading();

            var values = ((sender as ImageButton).Tag).ToString().Split("_");
            var identifier = values[0];
            var printSize = values[1];
            ThreadPool.QueueUserWorkItem(async delegate (object state)
            {
                using (App.Container.BeginLifetimeScope())
                {
                    OrderService orderService = App.Container.Resolve<OrderService>();
                    Order order = orderService.GetOrder();
                    // Raises the quantity by one, then follows the same save-and-rebuild path as
                    // the decrease handler.
                    order.AdjustPhotoPrintSizeQuantity(printSize, identifier, 1);
                    order = await orderService.SaveOrder(order);
                    var selectedPhotos = order.GetSelectedPhotosView().SelectedPhotos;

                    this.context.RunOnUiThread(() =>
                    {
                        this.selectedPhotoViewModels = selectedPhotos;
                        NotifyDataSetChanged();
                        activity.HideLoading(loadingView);
                    });
                }
            });
        }



        private void AddMoreSizesButton_Click(object sender, EventArgs e)
        {
            var button = sender as Button;
            // The position tag indexes the current list. Every list swap is followed by
            // NotifyDataSetChanged, which rebinds rows, so the tags match the new list.
            var printViewModel = this.selectedPhotoViewModels[(int)button.Tag];

            var printSizeSelectionIntent = new Intent(this.context, typeof(AddMoreSizesActivity));
            printSizeSelectionIntent.PutExtra("imageId", printViewModel.Identifier);
            printSizeSelectionIntent.PutExtra("orderId", (this.context as BaseActivity).orderId);
            // The activity is started through the context so that it receives the result.
            // AddMoreSizesActivity passes cropping's Ok data back up to it.
            context.StartActivityForResult(printSizeSelectionIntent, 0);
        }

        /// <summary>
        /// Extends Java.Lang.Object because View.Tag stores a Java object, so the holder can ride
        /// on the row view.
        /// </summary>
        private class OrderItemViewHolder : Java.Lang.Object
        {
            public ImageView ImageView { get; set; }
            public Button AddMoreSizesButton { get; set; }
            public LinearLayout LinearLayout { get; set; }
            public ImageButton DeleteItemButton { get; set; }
        }
    }
}
