/*
 * Binds a list of ImageItemModel records to album rows. Each row shows the record's title and a
 * thumbnail that BitmapProvider loads by the record's Id through the activity's ContentResolver.
 * ImageItemModel is a plain holder for the fields a row and its callers need.
 */
using Android.App;
using Android.Content;
using Android.Provider;
using MiroLia.Mobile.Droid.Helpers;
using AndroidX.AppCompat.Widget;
using System.Collections.Generic;
using Android.Widget;
using Android.Views;
using Android.Database;
using Android.Graphics;

namespace MiroLia.Mobile.Droid.Activities
{
    public class AlbumsAdapter : BaseAdapter<ImageItemModel>
    {
        /// <summary>
        /// The list passed to the constructor is kept by reference, so Count and the indexer always
        /// reflect its current contents.
        /// </summary>
        private IList<ImageItemModel> items;
        Activity context;

        public AlbumsAdapter(Activity context, IList<ImageItemModel> items) 
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            // The id is simply the position, so an id follows the row's place in the list and not
            // the item itself.
            return position;
        }

        public override ImageItemModel this[int position]
        {
            get
            {
                return items[position];
            }
        }
        public override int Count => this.items.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            var item = this.items[position];
            var view = convertView;
            if (view is null)
            {
                // A new row is inflated only when the list has no recycled view to hand back;
                // otherwise the recycled view is rebound.
                view = context.LayoutInflater.Inflate(Resource.Layout.item_select_album, null);
            }

            view.FindViewById<TextView>(Resource.Id.txt_title).Text = item.Title;

            // The thumbnail is fetched by a direct call each time a row is bound, on the same
            // thread that calls GetView.
            var bitmapProvider = new BitmapProvider();
            var thumb = bitmapProvider.GetThumbnailForImageId(item.Id, context.ContentResolver);
            var image = view.FindViewById<ImageView>(Resource.Id.img);
            image.SetImageBitmap(thumb);


            return view;
        }
    }

    public class ImageItemModel
    {
        public ImageItemModel() { }

        public ImageItemModel(string bucketId, string title, string date, string data, long id)
        {
            BucketId = bucketId;
            Title = title;
            Date = date;
            Data = data;
            Id = id;
        }

        public string BucketId { get; set; }

        public string Title { get; set; }

        public string Date { get; set; }

        public string Data { get; set; }
        public long Id { get; set; }
    }
}
