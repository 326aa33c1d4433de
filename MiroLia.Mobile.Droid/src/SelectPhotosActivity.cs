/*
 * Shows the images of one media-store bucket in a grid and lets the user choose which go on the
 * order for one print size. OnCreate reads the order's already-selected ids and queries the bucket
 * on a pool thread, then builds the grid on the UI thread. Tapping an unselected image opens
 * CroppingActivity, whose Ok result marks that image selected. Tapping a selected image unmarks it
 * and removes its prints from the order in the background. The Selected flags on the shared Images
 * list drive both ImageAdapter's markers and the count in SetTitle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Autofac;
using Square.Picasso;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "SelectPhotosActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Theme = "@style/MasterDetailTheme")]
    public class SelectPhotosActivity : BaseActivity
    {
        /// <summary>
        /// The list is filled once by GetThumbnailsByMimeType and shared with ImageAdapter. Its
        /// order, newest first, is the grid's position order, so Images[position] is the tapped
        /// item.
        /// </summary>
        IList<SelectableImage> Images;
        string albumId;
        GridView gridview;
        ImageAdapter adapter;
        /// <summary>
        /// Ids are kept as strings, as the order stores them for this print size.
        /// </summary>
        List<string> selectedPhotos;
        Button continueButton;
        Button addMorePhotosButton;

        protected override int LayoutResource => Resource.Layout.activity_select_photos;

        public string PrintSizeCode { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.albumId = this.Intent.GetStringExtra("albumId");
            // Read under the key "PrintSizeCode". CroppingActivity is sent the same value under
            // "printSizeCode".
            this.PrintSizeCode = this.Intent.GetStringExtra("PrintSizeCode");

            this.continueButton = this.FindViewById<Button>(Resource.Id.btn_continue);
            this.continueButton.Click += this.ContinueButton_Click;

            this.addMorePhotosButton = this.FindViewById<Button>(Resource.Id.btn_addmorephotos);
            this.addMorePhotosButton.Click += this.AddMorePhotosButton_Click;

            // The loading indicator stays up until the grid has been built on the UI thread.
            var loading = ShowLoading();

            System.Threading.ThreadPool.QueueUserWorkItem(e =>
            {
                // Runs on a pool thread, so the order read and the MediaStore query stay off the
                // UI thread.
                this.GetThumbnailsByMimeType();
                this.RunOnUiThread(() =>
                {
                    this.SetUpGridView();

                    this.HideLoading(loading);
                });
            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Only resultCode is checked. The returned string id is parsed back to a long so it
            // can be matched with ImageId.
            if (resultCode == Result.Ok)
            {
                string imageId = data.GetStringExtra("imageId");
                // First throws InvalidOperationException when no image has that id. The adapter is
                // then refreshed so the marker appears.
                this.Images.First(x => x.ImageId == long.Parse(imageId)).Selected = true;

                ((ImageAdapter)this.gridview.Adapter).NotifyDataSetChanged();
                // Recounts the selected images after the change.
                this.SetTitle();
            }
        }

        private void AddMorePhotosButton_Click(object sender, EventArgs e)
        {
            var intent = new Android.Content.Intent(this, typeof(PhotoSizeActivity));
            // The orderId carried here comes from the activity's own state and is passed on
            // unchanged.
            intent.PutExtra("orderId", this.orderId);
            this.StartActivityForResult(intent, 0);
        }

        private void ContinueButton_Click(object sender, EventArgs e)
        {
            var intent = new Android.Content.Intent(this, typeof(SelectedPrintsReviewActivity));
            // Request code 0 is shared by every child activity started from this screen.
            intent.PutExtra("orderId", this.orderId);
            this.StartActivityForResult(intent, 0);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        private void GetThumbnailsByMimeType()
        {
            using (var scope = App.Container.BeginLifetimeScope())
            {
                var orderService = App.Container.Resolve<MiroLia.Moblile.Shared.Services.OrderService>();
                var order = orderService.GetOrder();
                // The selected ids are loaded before the cursor is walked, so each row can be
                // checked against them.
                this.selectedPhotos = order.GetSelectPhotosBySize(this.PrintSizeCode);
            }

            this.Images = new List<SelectableImage>();
            string[] projection = { MediaStore.Files.FileColumns.Id, MediaStore.Files.FileColumns.Data, MediaStore.Files.FileColumns.DateAdded, MediaStore.Files.FileColumns.MediaType, MediaStore.Files.FileColumns.MimeType, MediaStore.Files.FileColumns.Title };
            string selection = "bucket_id=?";
            // MediaType.Image is MediaStore's image media type, so the selection keeps only images
            // whose bucket_id equals the bound albumId.
            string selectionMimeType = MediaStore.Files.FileColumns.MediaType + "=" + (int)MediaType.Image + " AND " + selection;
            Android.Net.Uri queryUri = MediaStore.Files.GetContentUri("external");

            // Sorting by date added, descending, puts the newest images first.
            using (ICursor imagecursor = this.ContentResolver.Query(queryUri, projection, selectionMimeType, new[] { this.albumId }, MediaStore.MediaColumns.DateAdded + " DESC"))
            {
                // A null cursor throws at once. The null check below is therefore always true when
                // it is reached.
                if (imagecursor == null)
                {
                    throw new Exception("imagecursor is null");
                }

                if (imagecursor != null)
                {
                    int idColumnIndex = imagecursor.GetColumnIndex(MediaStore.Files.FileColumns.Id);
                    int mimeTypeColumnIndex = imagecursor.GetColumnIndex(MediaStore.Files.FileColumns.MimeType);
                    int count = imagecursor.Count;
                    for (int i = 0; i < count; i++)
                    {
                        imagecursor.MoveToPosition(i);
                        // The id is read as a 32-bit int and widened into the long ImageId.
                        int imageID = imagecursor.GetInt(idColumnIndex);
                        string mimeType = imagecursor.GetString(mimeTypeColumnIndex);

                        SelectableImage img = new SelectableImage();
                        img.ImageId = imageID;

                        Android.Net.Uri externalContentUri = MediaStore.Images.Media.ExternalContentUri;
                        if (externalContentUri == null)
                        {
                            throw new Exception("externalContentUri is null");
                        }

                        if (!mimeType.Contains("video"))
                        {
                            // ThumbnailUrl stores only the content URI's path, a slash and the id.
                            // ImageAdapter adds the scheme and authority when it loads the image.
                            img.ThumbnailUrl = externalContentUri.Path + "/" + imageID;
                        }

                        // This restores the selected state of images already on the order for this
                        // print size.
                        if (this.selectedPhotos.Contains(img.ImageId.ToString()))
                        {
                            img.Selected = true;
                        }

                        Images.Add(img);
                    }
                }
                imagecursor.Close();
            }
        }

        private void SetUpGridView()
        {
           this.gridview = FindViewById<GridView>(Resource.Id.gridview);
            var display = this.WindowManager.DefaultDisplay;
            var displaymetrics = new Android.Util.DisplayMetrics();
            display.GetMetrics(displaymetrics);
            var density = this.Resources.DisplayMetrics.Density;
            // The width is the display width in pixels, divided by the density, divided by 4.
            // Example: 1080 pixels at density 2.625 gives 411.4, then 102.86, cast to 102.
            float width = (displaymetrics.WidthPixels / density) / 4;
            this.gridview.SetColumnWidth((int)width);

            try
            {
                // The adapter uses the same width as the maximum width and height of each
                // thumbnail view.
                this.adapter = new ImageAdapter(this, this.Images, (int)width);
                this.gridview.Adapter = this.adapter;
                // Modal multiple-choice mode only drives the action-mode subtitle. It is separate
                // from the Selected flags that the order uses.
                gridview.ChoiceMode = Android.Widget.ChoiceMode.MultipleModal;
                var multiChoiceModeListener = new MyMultiChoiceModeListener(gridview);
                gridview.SetMultiChoiceModeListener(multiChoiceModeListener);
            }
            catch (Exception )
            {
                throw;
            }

            this.SetTitle();

            // Removing the handler before adding it keeps exactly one subscription if
            // SetUpGridView runs more than once.
            this.gridview.ItemClick -= this.Gridview_ItemClick;
            this.gridview.ItemClick += this.Gridview_ItemClick;
        }

        private void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs args)
        {
            try
            {
                var selectableImage = Images[args.Position];

                // imageThumb is the selection marker drawn over the thumbnail in the tapped row.
                var imageView = args.View.FindViewById<ImageView>(Resource.Id.imageThumb);

                if (!selectableImage.Selected)
                {
                    var intent = new Android.Content.Intent(this, typeof(CroppingActivity));
                    intent.PutExtra("imageId", selectableImage.ImageId.ToString());
                    intent.PutExtra("printSizeCode", this.PrintSizeCode);
                    intent.PutExtra("orderId", this.orderId);
                    // The item is not marked here. It becomes selected only when CroppingActivity
                    // returns Ok.
                    this.StartActivityForResult(intent, 0);


                }
                else
                {
                    // The flag is cleared on the UI thread at once. The order update below runs in
                    // the background, and nothing waits for it.
                    selectableImage.Selected = false;

                    System.Threading.ThreadPool.QueueUserWorkItem(e =>
                    {
                        using (var scope = App.Container.BeginLifetimeScope())
                        {
                            var orderService = App.Container.Resolve<MiroLia.Moblile.Shared.Services.OrderService>();
                            var order = orderService.GetOrder();
                            order.RemovePhotoPrintsBySize(this.PrintSizeCode, selectableImage.ImageId.ToString());
                            orderService.SaveOrder(order).Wait();
                        }
                    });

                    // The marker is cleared directly on the tapped row instead of through the
                    // adapter.
                    imageView.SetImageBitmap(null);
                }

                this.SetTitle();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void SetTitle()
        {
            // Example: no selected images gives "Select Photos"; three give "3 Selected".
            int ct = this.Images.Where(x => x.Selected).Count();
            string title = ct == 0 ? "Select Photos" : ct.ToString() + " Selected";
            this.Title = title;
        }

        
    }

    /// <summary>
    /// Draws each SelectableImage as a thumbnail with a selection marker. GetItem and GetItemId
    /// carry no data, so callers read items from the shared list by position.
    /// </summary>
    public class ImageAdapter : BaseAdapter
    {
        private Activity context;
        private IList<SelectableImage> images;
        private readonly int width;

        public ImageAdapter(Activity context, IList<SelectableImage> images, int width)
        {
            this.images = images;
            this.width = width;
            this.context = context;
        }

        public override int Count => this.images.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;
            // The holder is built once per inflated row and kept in Tag, so recycled rows skip the
            // FindViewById lookups.
            if (convertView is null)
            {
                convertView = context.LayoutInflater.Inflate(Resource.Layout.item_select_photo, null);
                holder = new ViewHolder();
                holder.ImageView = convertView.FindViewById<ImageView>(Resource.Id.imageView);
                holder.ImageView.SetMaxWidth(this.width);
                holder.ImageView.SetMaxHeight(this.width);
                holder.ImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                holder.SelectedImageView = convertView.FindViewById<ImageView>(Resource.Id.imageThumb);
                convertView.Tag = holder;
            }
            else
            {
                holder = (ViewHolder)convertView.Tag;
            }

            if (this.images[position].Selected)
            {
                // The marker reflects the current Selected flag each time a row is bound. This is
                // what NotifyDataSetChanged relies on.
                holder.SelectedImageView.SetImageResource(Resource.Drawable.ic_selected);
            }
            else
            {
                holder.SelectedImageView.SetImageBitmap(null);
            }

            // Clearing the image first stops a recycled row from showing its previous picture
            // while Picasso loads the new one.
            holder.ImageView.SetImageBitmap(null);
            // Picasso loads the thumbnail asynchronously and scales it to 90x90 before putting it
            // into the row's image view.
            Picasso.With(context).Load("content://media/" + this.images[position].ThumbnailUrl).Resize(90, 90).Into(holder.ImageView);

            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in View.Tag.
        /// </summary>
        private class ViewHolder : Java.Lang.Object
        {
            public ImageView ImageView { get; set; }

            public ImageView SelectedImageView { get; set; }
        }
    }

    public class SelectableImage
    {
        public string ThumbnailUrl { get; set; }

        public long ImageId { get; set; }

        public bool Selected { get; set; }

        public string UriPath { get; set; }
    }

    /// <summary>
    /// Keeps the action mode's subtitle in step with the grid's checked-item count while modal
    /// multi-choice is active. Returning true from OnCreateActionMode lets the mode start.
    /// OnPrepareActionMode returns false because it changes no menu items. OnActionItemClicked
    /// reports every menu item as handled.
    /// </summary>
    public class MyMultiChoiceModeListener : Java.Lang.Object, AbsListView.IMultiChoiceModeListener
    {
        private GridView mGrid;

        public MyMultiChoiceModeListener(GridView mGrid)
        {
            this.mGrid = mGrid;
        }

        public void OnItemCheckedStateChanged(ActionMode mode, int position, long id, bool @checked)
        {
            int selectCount = this.mGrid.CheckedItemCount;
            // Example: one checked item gives "One item selected"; three give "3 items selected".
            if (selectCount == 1)
            {
                mode.Subtitle = "One item selected";
                return;
            }

            mode.Subtitle = selectCount.ToString() + " items selected";
        }

        public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
        {
            return true;
        }

        public bool OnCreateActionMode(ActionMode mode, IMenu menu)
        {
            return true;
        }

        public void OnDestroyActionMode(ActionMode mode)
        {
        }

        public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
        {
            return false;
        }
    }
}
