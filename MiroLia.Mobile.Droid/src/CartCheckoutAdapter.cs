/*
 * Binds a list of cart items to rows of a checkout list, filling each row with the item's name,
 * price, description and a category picture, and keeping the delete button hidden. The adapter
 * keeps a reference to the list it was given, so Count and the indexer reflect that list whenever
 * the list view asks. Prices are formatted with the country code passed in at construction.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MiroLia.Mobile.Droid.Helpers;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.ViewModels;
using System.Collections.Generic;
using Android.Content.PM;
using Android.OS;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid.Activities
{
    public class CartCheckoutAdapter : BaseAdapter<CartItem>
    {
        private IList<CartItem> items;
        private readonly string countryCode;
        Activity context;

        public CartCheckoutAdapter(Activity context, IList<CartItem> items, string countryCode) : base()
        {
            this.context = context;
            this.items = items;
            this.countryCode = countryCode;
        }

        /// <summary>
        /// Ids are simply row positions, so an id follows the position, not the item, if the list
        /// changes order.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override CartItem this[int position] { get { return items[position]; } }

        public override int Count { get { return items.Count; } }

        /// <summary>
        /// Reuses convertView when the list passes one back and inflates item_checkout only for new
        /// rows; every field is set again each time, so a recycled row shows nothing from its
        /// previous item.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            View view = convertView;

            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.item_checkout, null);

            view.FindViewById<TextView>(Resource.Id.itemNameLabel).Text = item.Name;
            // A missing price leaves the label empty rather than showing zero.
            var price = item.Price.HasValue ? item.Price.Value.ToCurrencyString(countryCode) : "";
            view.FindViewById<TextView>(Resource.Id.itemPriceLabel).Text = price;
            view.FindViewById<TextView>(Resource.Id.itemDescriptionLabel).Text = item.Description;

            var deleteButton = view.FindViewById<ImageButton>(Resource.Id.deleteButton);
            // Invisible rather than Gone, so the button still takes up its space in the row
            // layout.
            deleteButton.Visibility = ViewStates.Invisible;

            var itemImageView = view.FindViewById<ImageView>(Resource.Id.itemImageView);
            // Phone cases and photo blankets share the mobile_case picture; any other category
            // falls back to print3.
            if (item.ProductCategory == ProductCategory.FramedPrint)
                itemImageView.SetImageResource(Resource.Drawable.print4);
            else if (item.ProductCategory == ProductCategory.PhoneCase)
                itemImageView.SetImageResource(Resource.Drawable.mobile_case);
            else if (item.ProductCategory == ProductCategory.PhotoBlanket)
                itemImageView.SetImageResource(Resource.Drawable.mobile_case);
            else
                itemImageView.SetImageResource(Resource.Drawable.print3);

            return view;
        }
    }
}
