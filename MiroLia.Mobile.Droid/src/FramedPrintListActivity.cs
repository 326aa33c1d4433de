/*
 * Lists the two framed print options and passes the chosen one on to orientation selection. The
 * adapter reports a fixed count of two and builds each row from a switch on position.
 * ListView_ItemClick maps the same positions to size codes, so the two must stay in the same
 * order: position 0 is the white frame and "8x10white", and any other position is "8x10black". The
 * current orderId and the framed print category go with the size to SelectOrientationActivity.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Android.Content.PM;
using Square.Picasso;
using MiroLia.Moblile.Shared.Services;
using Autofac;
using MiroLia.Moblile.Shared.Entities;
using MiroLia.Moblile.Shared.Constants;
using Android.Graphics.Drawables;
using MiroLia.Mobile.Droid.Helpers;
using Java.Lang;
using MiroLia.Moblile.Shared.Dtos;
using System.Net.Http;

namespace MiroLia.Mobile.Droid.Activities
{
    [Activity(Label = "Framed Prints", Theme = "@style/MasterDetailTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class FramedPrintListActivity : BaseActivity
    {
        protected override int LayoutResource => Resource.Layout.activity_framed_prints_list;

        ListView listView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.Adapter = new FramedPrintListAdapter(this);
            listView.ItemClick += ListView_ItemClick;
        }

        private void ListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = new Intent(this, typeof(SelectOrientationActivity));

            // The size code is later compared to "8x10white" by the builder screen to choose the
            // mockup, so these strings must match it exactly.
            var size = e.Position == 0 ? "8x10white" : "8x10black";

            intent.PutExtra("size", size);
            intent.PutExtra("orderId", orderId);
            intent.PutExtra("productCategory", (int)ProductCategory.FramedPrint);
            StartActivityForResult(intent, 0);
        }
    }

    public class FramedPrintListAdapter : BaseAdapter
    {
        Activity context;
        public FramedPrintListAdapter(Activity context)
        {
            this.context = context;
        }

        /// <summary>
        /// The count is fixed, so adding an option means changing this value, the switch in GetView
        /// and the click mapping together.
        /// </summary>
        public override int Count => 2;

        /// <summary>
        /// Returns the position converted to a Java object. Rows carry no model object.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call and convertView is ignored. With only two rows,
            // the cost stays small.
            convertView = context.LayoutInflater.Inflate(Resource.Layout.lv_frameprint_option_item, null);

            var imageView = convertView.FindViewById<ImageView>(Resource.Id.imageView);
            var titleTextView = convertView.FindViewById<TextView>(Resource.Id.titleTextView);
            var background = convertView.FindViewById<LinearLayout>(Resource.Id.background);
            background.SetBackgroundResource(Resource.Drawable.frameprints_portrait_bg_shape);
            background.ClipToOutline = true;
            imageView.SetBackgroundResource(Resource.Drawable.ovalbtn);
            // A position outside 0 and 1 would keep the resource id 0 and an empty title.
            var image = 0;
            var title = "";

            switch (position)
            {
                case 0:
                    image = Resource.Drawable.A3_white_framed_prints_image;
                    title = "10\" x 8\" White Frame";
                    break;
                case 1:
                    image = Resource.Drawable.A3_black_framed_prints_image;
                    title = "10\" x 8\" Black Frame";
                    break;
            }

            // Picasso loads the drawable resource id into the row image.
            Picasso.With(context).Load(image).Into(imageView);
            imageView.ClipToOutline = true;
            imageView.SetScaleType(ImageView.ScaleType.FitCenter);

            titleTextView.Text = title;

            return convertView;
        }
    }
}
