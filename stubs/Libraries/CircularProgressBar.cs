// Stand-in for the CircularProgressBar binding (circularprogressbar.InitCircularProgressClass): a ring with its percentage as text.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace CircularProgressBar
{
    [Register("circularprogressbar/InitCircularProgressClass")]
    public class InitCircularProgressClass : RelativeLayout
    {
        readonly CircularProgress bar;
        readonly TextView text;

        public InitCircularProgressClass(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            AddView(bar = new CircularProgress(context));
            AddView(text = new TextView(context));
            setProgress(0);
        }

        public CircularProgress getCircularProgressBar() => bar;
        public void setMax(int max) { bar.setMax(max); setProgress(bar.Progress); }
        public void setProgress(int progress)
        {
            bar.Progress = progress;
            text.Text = (bar.Max > 0 ? progress * 100 / bar.Max : 0) + "%";
        }
        public void setTextSize(int size) => text.SetTextSize(ComplexUnitType.Sp, size);
        public void setTextColor(Color color) => text.SetTextColor(color);
        public void setTextTypeFaceBold() => text.SetTypeface(Typeface.DefaultBold, TypefaceStyle.Bold);
    }

    /// <summary>The ring itself.</summary>
    public class CircularProgress : View
    {
        public CircularProgress(Context context) : base(context) { }

        internal int Max { get; private set; } = 100;
        internal int Progress { get; set; }

        public void setMax(int max) => Max = max;
        /// <summary>
        /// This setter and setPrimaryColor have empty bodies in this stub, so they change nothing,
        /// whereas the library sets the ring's stroke width and colour.
        /// </summary>
        public void setCircleWidth(float width) { }
        public void setPrimaryColor(Color color) { }
        public void setBackgroundColor(Color color) => SetBackgroundColor(color);
    }
}
