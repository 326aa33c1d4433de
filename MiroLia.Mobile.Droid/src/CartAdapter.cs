/*
 * Shows cart items as rows built from the item_cart layout, each with name, price formatted for
 * the adapter's country code, description and a category image. A tap on a row's delete button is
 * turned back into the CartItem at that row and handed to the DeleteButtonTapped callback, which
 * the owner sets. The adapter itself never removes anything from the list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;
using Java.Lang;
using Square.Picasso;

namespace MiroLia.Mobile.Droid.Activities
{
    public class CartAdapter : BaseAdapter<CartItem>
    {
        private IList<CartItem> items;
        private readonly string countryCode;

        private Android.App.Activity context;
        public Action<CartItem> DeleteButtonTapped { get; set; }

        public CartAdapter(Android.App.Activity context, IList<CartItem> items, string countryCode)
        {
            this.context = context;
            this.items = items;
            this.countryCode = countryCode;
        }

        /// <summary>
        /// Ids are just positions, so an item's id changes when items before it are removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override CartItem this[int position]
        {
            get
            {
                return items[position];
            }
        }
        public override int Count
        {
            get
            {
                return items.Count;
            }
        }

       
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            var view = convertView; // re-use an existing view, if one is available

            if (view == null)
            { 
                // otherwise create a new one
                view = context.LayoutInflater.Inflate(Resource.Layout.item_cart, null);
            }


            view.FindViewById<TextView>(Resource.Id.titleTextView).Text =item.Name;

            // A missing price leaves the price text empty instead of showing a zero amount.
            var price =  item.Price.HasValue ? item.Price.Value.ToCurrencyString(this.countryCode) : "";

            view.FindViewById<TextView>(Resource.Id.priceTextView).Text = price;
            view.FindViewById<TextView>(Resource.Id.descriptionTextView).Text = item.Description;

            var deleteButton = view.FindViewById<ImageButton>(Resource.Id.deleteButton);
            // The row's position is stored on the button so the shared click handler can find the
            // tapped item; rows are recycled, so the tag is rewritten on every bind.
            deleteButton.Tag = position;
            // A focusable button inside a list row would take focus from the row and block the
            // row's own item clicks.
            deleteButton.Focusable = false;
            // Removing before adding keeps a recycled row at one handler, so a tap fires
            // DeleteButtonTapped once and not once per earlier bind.
            deleteButton.Click -= DeleteButton_Click;
            deleteButton.Click += DeleteButton_Click;

            var imageView = view.FindViewById<ImageView>(Resource.Id.imageView);

            // Greeting cards reuse the poster image; any other category falls back to the generic
            // photo image.
            if (item.ProductCategory == ProductCategory.PhotoPrint)
            {
                imageView.SetImageResource(Resource.Drawable.photo_bk);
            }
            else if (item.ProductCategory == ProductCategory.Poster)
            {
                imageView.SetImageResource(Resource.Drawable.poster);
            }
            else if (item.ProductCategory == ProductCategory.GreetingCard)
            {
                imageView.SetImageResource(Resource.Drawable.poster);
            }
            else
            {
                imageView.SetImageResource(Resource.Drawable.photo);
            }

            return view; // return the view
        }

        
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Reads back the position stored by GetView and looks the item up in the current list,
            // so the list must not have shrunk since the row was bound.
            var index = (int)((ImageButton)sender).Tag;
            this.DeleteButtonTapped(this.items[index]);
        }
    }
}
