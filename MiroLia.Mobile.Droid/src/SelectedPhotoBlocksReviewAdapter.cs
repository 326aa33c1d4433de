/*
 * Shows one product category's selected items (photo blocks, canvases or framed prints) as a
 * reviewable list, where each row has a thumbnail, a size row with quantity buttons and a delete
 * button. GetView reuses rows through a view holder kept in the row's Tag and rebuilds the row's
 * contents on every call. The button handlers read the item identifier from the button's Tag and
 * run the order change on a thread-pool thread. They then reload that category's list from the
 * order and swap it in on the UI thread before calling NotifyDataSetChanged. The list field is the
 * state the handlers share, and productCategory decides which size formatter and which service are
 * used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using MiroLia.Mobile.Droid;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Constants;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Services;
using static MiroLia.Moblile.Shared.ViewModels.SelectedSinglePhotoProductsViewModel;

namespace MiroLia.Mobile.Droid.Activities
{
    /// <summary>
    /// Binds SelectedSinglePhotoProductViewModel items to order_item rows, and the same handlers
    /// serve all three product categories.
    /// </summary>
    public class SelectedPhotoBlocksReviewAdapter : BaseAdapter<SelectedSinglePhotoProductViewModel>
    {
        /// <summary>
        /// Must be an Activity for inflation, RunOnUiThread and StartActivityForResult; the
        /// handlers also cast it to BaseActivity for the confirmation and loading views.
        /// </summary>
        private readonly Activity context;
        /// <summary>
        /// Not readonly because every handler replaces it with a list freshly read from the order
        /// after a change.
        /// </summary>
        private IList<SelectedSinglePhotoProductViewModel> selectedPhotoBlockViewModels;
        /// <summary>
        /// Picks both the size-code formatter in GetView and the service used by the handlers; for
        /// any other category the size text stays null and the handlers re-show the unchanged list.
        /// </summary>
        private readonly ProductCategory productCategory;
        /// <summary>
        /// One provider per adapter, used to load each row's thumbnail from its file path.
        /// </summary>
        private readonly BitmapProvider bitmapProvider;

        public SelectedPhotoBlocksReviewAdapter(
            Activity context, 
            IList<SelectedSinglePhotoProductViewModel> selectedPhotoBlockViewModels,
            ProductCategory productCategory) : base()
        {
            this.context = context;
            this.selectedPhotoBlockViewModels = selectedPhotoBlockViewModels;
            this.productCategory = productCategory;
            bitmapProvider = new BitmapProvider();
        }

        /// <summary>
        /// Both the indexer and Count read the current field, so after a handler swaps the list
        /// they reflect the new data.
        /// </summary>
        public override SelectedSinglePhotoProductViewModel this[int position] => selectedPhotoBlockViewModels[position];

        public override int Count => selectedPhotoBlockViewModels.Count;

        /// <summary>
        /// The ID is just the position, so it is not stable once an item is deleted and the rows
        /// shift.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            OrderItemViewHolder holder = null;

            SelectedSinglePhotoProductViewModel photoBlockViewModel = selectedPhotoBlockViewModels[position];
            System.Console.WriteLine("position: " + position);

            // A recycled convertView already carries its holder in Tag, so the FindViewById
            // lookups run only when a row is first inflated.
            if (convertView == null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.order_item, null);
                holder = new OrderItemViewHolder
                {
                    ImageView =  convertView.FindViewById<ImageView>(Resource.Id.orderitem_imageView),
                    AddMoreSizesButton = convertView.FindViewById<Button>(Resource.Id.orderitem_addmoresizes),
                    DeleteItemButton = convertView.FindViewById<ImageButton>(Resource.Id.orderitem_deleteButton),
                    LinearLayout = convertView.FindViewById<LinearLayout>(Resource.Id.orderitem_linearLayout)
                };

                // OrderItemViewHolder derives from Java.Lang.Object so it can be stored in a
                // View's Tag.
                convertView.Tag = holder;
            }
            else
            {
                holder = (OrderItemViewHolder)convertView.Tag;
            }
            
            // The handler gets the item back through Tag.ToString(), so one shared handler can
            // serve every row.
            holder.DeleteItemButton.Tag = photoBlockViewModel.Identifier;
            // Removing before adding keeps exactly one subscription on a recycled button; without
            // it, every reuse would add another call to the same handler.
            holder.DeleteItemButton.Click -= DeleteItemButton_Click;
            holder.DeleteItemButton.Click += DeleteItemButton_Click;

            // The add-more-sizes button is hidden on every row, although its click handler is
            // still attached.
            holder.AddMoreSizesButton.Visibility = ViewStates.Invisible;
            holder.AddMoreSizesButton.Click -= AddMoreSizesButton_Click;
            holder.AddMoreSizesButton.Click += AddMoreSizesButton_Click;

            // A recycled row still holds the previous item's bitmap and size rows, so both are
            // cleared before the new item is bound.
            holder.ImageView.SetImageBitmap(null);
            holder.LinearLayout.RemoveAllViews();

            // The thumbnail is loaded synchronously on the UI thread during GetView.
            holder.ImageView.SetImageBitmap(bitmapProvider.GetThumbnail(context.ContentResolver, photoBlockViewModel.FilePath));

            // A new size row is inflated on every GetView call, including for recycled rows.
            View sizeView = context.LayoutInflater.Inflate(Resource.Layout.order_item_sizerow, null);

            if (holder.LinearLayout.FindViewWithTag(photoBlockViewModel.Identifier) == null)
            {
                string picSize = null;
                // Each category has its own size-code table that turns the stored Size into
                // display text.
                if (productCategory == ProductCategory.Canvas)
                {
                    picSize = CanvasSizeCode.GetDisplaySize(photoBlockViewModel.Size);
                }
                else if (productCategory == ProductCategory.PhotoBlock)
                {
                    picSize = PhotoBlockSizeCode.GetDisplaySize(photoBlockViewModel.Size);
                }
                else if (productCategory == ProductCategory.FramedPrint)
                {
                    picSize = FramedPrintSizeCode.GetDisplaySize(photoBlockViewModel.Size);
                }

                sizeView.FindViewById<TextView>(Resource.Id.orderitem_dimensions).Text = picSize;
                var qtyTextView = sizeView.FindViewById<TextView>(Resource.Id.orderitem_qty);
                qtyTextView.Text = photoBlockViewModel.Quantity.ToString();
                qtyTextView.Tag = qtyTextView;

                ImageButton decreaseQtyButton = sizeView.FindViewById<ImageButton>(Resource.Id.orderitem_decrqty);
                // Both quantity buttons carry the item identifier, which their handlers parse as a
                // Guid.
                decreaseQtyButton.Tag = photoBlockViewModel.Identifier;
                decreaseQtyButton.Click -= DecreaseQtyButton_Click;
                decreaseQtyButton.Click += DecreaseQtyButton_Click;

                ImageButton increaseQtyButton = sizeView.FindViewById<ImageButton>(Resource.Id.orderitem_addqty);
                increaseQtyButton.Tag = photoBlockViewModel.Identifier;
                increaseQtyButton.Click -= IncreaseQtyButton_Click;
                increaseQtyButton.Click += IncreaseQtyButton_Click;

                // The identifier tag is what the FindViewWithTag check above looks for.
                sizeView.Tag = photoBlockViewModel.Identifier;
                holder.LinearLayout.AddView(sizeView);
            }

            // Adds empty view at end so that last item in list can be
            // seen by user when ListView is at bottom.
            View emptyView = new View(context);
            // SetMinimumHeight takes pixels, so this spacer's height in dp depends on screen
            // density.
            emptyView.SetMinimumHeight(50);
            holder.LinearLayout.AddView(emptyView);

            return convertView;
        }

        /// <summary>
        /// Asks for confirmation first, and only the confirm callback shows the loading view and
        /// starts the removal.
        /// </summary>
        private void DeleteItemButton_Click(object sender, EventArgs e)
        {
            var activity = context as BaseActivity;
            string identifier = ((ImageButton)sender).Tag.ToString();
            activity.ShowConfirmation("Delete Item", "Are you sure you want to delete this item?", () => 
            {
                var loadingView = activity.ShowLoading(null);
                // The removal and the blocking SaveOrder(...).Wait() run on a pool thread so the
                // UI thread is not held during the save.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    using (var lifetimeScope = App.Container.BeginLifetimeScope())
                    {
                        var orderService = App.Container.Resolve<OrderService>();
                        var order = orderService.GetOrder();
                        // Falls back to the current list, so an unmatched category ends up just
                        // re-notifying the adapter with the same data.
                        var selected = selectedPhotoBlockViewModels;
                        if (productCategory == ProductCategory.PhotoBlock)
                        {
                            order.RemovePhotoBlockByIdentifier(identifier);
                            orderService.SaveOrder(order).Wait();
                            // The list is re-read from the saved order rather than edited in
                            // place, so the adapter shows what was actually stored.
                            selected = order.GetSelectedPhotoBlocksView().SelectedPhotoBlocks;
                        }
                        else if (productCategory == ProductCategory.Canvas)
                        {
                            order.RemoveCanvasByIdentifier(identifier);
                            orderService.SaveOrder(order).Wait();
                            selected = order.GetSelectedCanvasesView().SelectedPhotoBlocks;
                        }
                        else if (productCategory == ProductCategory.FramedPrint)
                        {
                            order.RemoveFramedPrintByIdentifier(identifier);
                            orderService.SaveOrder(order).Wait();
                            selected = order.GetSelectedFramedPrintsView().SelectedPhotoBlocks;
                        }

                        // The new list is swapped in on the UI thread, together with
                        // NotifyDataSetChanged and hiding the loading view.
                        context.RunOnUiThread(() =>
                        {
                            selectedPhotoBlockViewModels = selected;
                            this.NotifyDataSetChanged();
                            activity.HideLoading(loadingView);
                        });
                    }
                });

            });

            
        }

        /// <summary>
        /// Lowers the item's quantity by calling the category service's IncrementQuantity with
        /// false, then reloads the list the same way the delete handler does.
        /// </summary>
        private void DecreaseQtyButton_Click(object sender, EventArgs e)
        {
            var activity = context as BaseActivity;
            var loadingView = activity.ShowLoading(null);
            // The Tag must be Guid text, because Guid.Parse inside the worker throws a
            // FormatException otherwise.
            string identifier = ((ImageButton)sender).Tag.ToString();
            ThreadPool.QueueUserWorkItem(state =>
            {
                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var selected = selectedPhotoBlockViewModels;
                    if (productCategory == ProductCategory.PhotoBlock)
                    {
                        var photoBlockService = App.Container.Resolve<PhotoBlockService>();
                        var order = photoBlockService.GetOrder();
                        // The order is fetched again after the change so the reloaded list
                        // includes the new quantity.
                        photoBlockService.IncrementQuantity(Guid.Parse(identifier), order.Id, false);
                        selected = photoBlockService.GetOrder().GetSelectedPhotoBlocksView().SelectedPhotoBlocks;
                        
                        

                    }
                    else if (productCategory == ProductCategory.Canvas)
                    {
                        var canvasService = App.Container.Resolve<CanvasService>();
                        var order = canvasService.GetOrder();
                        canvasService.IncrementQuantity(Guid.Parse(identifier), order.Id, false);
                        selected = canvasService.GetOrder().GetSelectedCanvasesView().SelectedPhotoBlocks;
                    }
                    else if (productCategory == ProductCategory.FramedPrint)
                    {
                        var framedPrintService = App.Container.Resolve<FramedPrintService>();
                        var order = framedPrintService.GetOrder();
                        framedPrintService.IncrementQuantity(Guid.Parse(identifier), order.Id, false);
                        selected = framedPrintService.GetOrder().GetSelectedFramedPrintsView().SelectedPhotoBlocks;
                    }

                    // The field is only reassigned on the UI thread, so GetView and Count never
                    // see it change in the middle of a layout pass.
                    context.RunOnUiThread(() =>
                    {
                        selectedPhotoBlockViewModels = selected;
                        this.NotifyDataSetChanged();
                        activity.HideLoading(loadingView);
                    });
                }
            });
        }

        /// <summary>
        /// Same as the decrease path, but it passes true to IncrementQuantity to raise the
        /// quantity.
        /// </summary>
        private void IncreaseQtyButton_Click(object sender, EventArgs e)
        {
            var activity = context as BaseActivity;
            var loadingView = activity.ShowLoading(null);
            string identifier = ((ImageButton)sender).Tag.ToString();
            ThreadPool.QueueUserWorkItem(state =>
            {
                using (var lifetimeScope = App.Container.BeginLifetimeScope())
                {
                    var selected = selectedPhotoBlockViewModels;
                    if (productCategory == ProductCategory.PhotoBlock)
                    {
                        var photoBlockService = App.Container.Resolve<PhotoBlockService>();
                        var order = photoBlockService.GetOrder();
                        // The order is fetched again after the change so the reloaded list
                        // includes the new quantity.
                        photoBlockService.IncrementQuantity(Guid.Parse(identifier), order.Id, true);
                        selected = photoBlockService.GetOrder().GetSelectedPhotoBlocksView().SelectedPhotoBlocks;

                    }
                    else if (productCategory == ProductCategory.Canvas)
                    {
                        var canvasService = App.Container.Resolve<CanvasService>();
                        var order = canvasService.GetOrder();
                        canvasService.IncrementQuantity(Guid.Parse(identifier), order.Id, true);
                        selected = canvasService.GetOrder().GetSelectedCanvasesView().SelectedPhotoBlocks;
                    }
                    else if (productCategory == ProductCategory.FramedPrint)
                    {
                        var framedPrintService = App.Container.Resolve<FramedPrintService>();
                        var order = framedPrintService.GetOrder();
                        framedPrintService.IncrementQuantity(Guid.Parse(identifier), order.Id, true);
                        selected = framedPrintService.GetOrder().GetSelectedFramedPrintsView().SelectedPhotoBlocks;
                    }

                    // The list swap, the notification and hiding the loading view all happen
                    // together on the UI thread, as in the other handlers.
                    context.RunOnUiThread(() =>
                    {
                        selectedPhotoBlockViewModels = selected;
                        this.NotifyDataSetChanged();
                        activity.HideLoading(loadingView);
                    });
                }
            });
        }

        /// <summary>
        /// Uses the button's Tag as a list position, then opens AddMoreSizesActivity with the item
        /// identifier and the activity's orderId as extras.
        /// </summary>
        private void AddMoreSizesButton_Click(object sender, EventArgs e)
        {
            Button button = sender as Button;
            var photoBlockViewModel = selectedPhotoBlockViewModels[(int)button.Tag];

            var intent = new Intent(context, typeof(AddMoreSizesActivity));
            intent.PutExtra("imageId", photoBlockViewModel.Identifier);
            intent.PutExtra("orderId", ((BaseActivity)context).orderId);
            // With request code 0, the result comes back to the hosting activity's
            // OnActivityResult, not to this adapter.
            context.StartActivityForResult(intent, 0);
        }

        /// <summary>
        /// Caches the four child views of an order_item row so recycled rows skip the FindViewById
        /// lookups.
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
