// Stand-in for Android.Widget lists: AdapterView, ListView, GridView and the adapters that fill them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter { int Count { get; } View GetView(int position, View convertView, ViewGroup parent); long GetItemId(int position); }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }


    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2, MultipleModal = 3 }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public virtual IListAdapter RawAdapter { get; set; }

        /// <summary>The row views the adapter gave for the rows now shown.</summary>
        internal readonly List<View> Rows = new List<View>();
        public int Count => RawAdapter?.Count ?? 0;

        internal void Refresh()
        {
            var n = RawAdapter?.Count ?? 0;
            var old = new List<View>(Rows);
            Rows.Clear();
            for (var i = 0; i < n; i++)
            {
                // Every row gets a view, not only the rows on screen as in Android, and the
                // convertView passed is the view last built for the same position.
                var v = RawAdapter.GetView(i, i < old.Count ? old[i] : null, this);
                if (v.Parent is ViewGroup g && g != this) g.RemoveView(v);
                v.Parent = this;
                Rows.Add(v);
            }
        }

        /// <summary>
        /// Rows are not searched, unlike Android, where a lookup by id also reaches the row views
        /// that are shown.
        /// </summary>
        internal override View Find(Predicate<View> match) => match(this) ? this : null;
        internal override IEnumerable<View> Children => Rows;

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(view, position));
            return ItemClick != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(View view, int position) { View = view; Position = position; }
            public View View { get; }
            public int Position { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        readonly HashSet<int> chosen = new HashSet<int>();
        BaseAdapter adapter;

        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) adapter.Changed -= Refresh;
                adapter = value; RawAdapter = value; chosen.Clear(); Rows.Clear();
                if (adapter != null) adapter.Changed += Refresh;
                Refresh();
            }
        }
        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemCount => chosen.Count;
        public bool IsItemChecked(int position) => chosen.Contains(position);
        public void SetItemChecked(int position, bool value) { if (value) chosen.Add(position); else chosen.Remove(position); }
        /// <summary>
        /// The listener is ignored, so no action mode starts and OnItemCheckedStateChanged is never
        /// called, unlike Android.
        /// </summary>
        public void SetMultiChoiceModeListener(IMultiChoiceModeListener listener) { }

        public override bool PerformItemClick(View view, int position, long id)
        {
            if (ChoiceMode == ChoiceMode.Multiple || ChoiceMode == ChoiceMode.MultipleModal) SetItemChecked(position, !chosen.Contains(position));
            else if (ChoiceMode == ChoiceMode.Single) { chosen.Clear(); chosen.Add(position); }
            return base.PerformItemClick(view, position, id);
        }

        public interface IMultiChoiceModeListener : ActionMode.ICallback
        {
            void OnItemCheckedStateChanged(ActionMode mode, int position, long id, bool @checked);
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int NumColumns { get; set; } = 1;
        public void SetColumnWidth(int columnWidth) { }
    }
}

namespace Android.Views
{
    public abstract class ActionMode : Java.Lang.Object
    {
        public string Subtitle { get; set; }

        public interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }
}

