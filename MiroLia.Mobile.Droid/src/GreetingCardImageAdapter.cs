/*
 * Supplies square greeting card tiles to a grid, one per template, each showing a bundled drawable
 * chosen from the card type and template id. The tile size is fixed once in the constructor at
 * half the screen width. Recycled tiles keep their ImageView in a ViewHolder stored on the view's
 * Tag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using MiroLia.Moblile.Shared.Enums;
using MiroLia.Moblile.Shared.ViewModels;
using Java.Lang;

namespace MiroLia.Mobile.Droid.Activities
{
    public class GreetingCardImageAdapter : BaseAdapter
    {
        Activity context;
        int width;
        int height;
        private readonly IList<TemplateListItemViewModel> items;
        private readonly GreetingCardType greetingCardType;

        public GreetingCardImageAdapter(Activity context, IList<TemplateListItemViewModel> items, GreetingCardType greetingCardType)
        {
            this.items = items;
            this.context = context;
            this.greetingCardType = greetingCardType;

            DisplayMetrics displayMetrics = new DisplayMetrics();
            this.context.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);

            // Two tiles fill a row; on a 1080-pixel-wide screen each tile is 540 by 540. Integer
            // division drops an odd pixel.
            this.width = (displayMetrics.WidthPixels / 2);
            height = width;
        }

        public override int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// No item objects are exposed; callers map a position back to the template list
        /// themselves, as the template list activity does.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0;
        }

        // create a new ImageView for each item referenced by the Adapter
       
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ViewHolder holder;

            if (convertView == null)
            {
                // Size limits and scale type are set only on first inflation, since a recycled
                // tile keeps them.
                convertView = context.LayoutInflater.Inflate(Resource.Layout.item_greeting_card_tile, null);
                convertView.SetMinimumWidth(width);
                convertView.SetMinimumHeight(height);

                holder = new ViewHolder();
                holder.ImageView = (ImageView)convertView.FindViewById(Resource.Id.imageView);
                holder.ImageView.SetMaxWidth(width);
                holder.ImageView.SetMaxHeight(height);
                holder.ImageView.SetScaleType(ImageView.ScaleType.CenterCrop);

                convertView.Tag = holder;
            }
            else
            {
                // A recycled view already carries its holder, which saves a FindViewById per bind.
                holder = (ViewHolder)convertView.Tag;
            }

            // Reassigned on every bind, so each tile, new or recycled, is width by height.
            var layout = new ActionBar.LayoutParams(this.width, this.height);
            convertView.LayoutParameters = layout;


            var item = items[position];

            string name = null;
            if (this.greetingCardType == GreetingCardType.BabyCard)
            {
                name = "BTC_";
            }
            else
            {
                name = "WTC_";
            }
           

            holder.ImageView.SetImageDrawable(GetDrawable(context, name + item.TemplateId.ToString()));

            return convertView;
        }

        /// <summary>
        /// Same reflection lookup as in the detail activity: the name, such as WTC_7, must be a
        /// field of Resource.Drawable.
        /// </summary>
        public static Drawable GetDrawable(Context mContext, string name)
        {
            var drawableId = (int)typeof(Resource.Drawable).GetField(name).GetValue(null);

            return mContext.Resources.GetDrawable(drawableId);
        }

        // references to our images
        
        class ViewHolder : Java.Lang.Object
        {
            public ImageView ImageView { get; set; }
            public ImageView SelectedImageView { get; set; }
        }
    }
}
