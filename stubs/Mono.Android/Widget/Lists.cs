// Stand-in for Android's Android.Widget.ListView, AdapterView, BaseAdapter and IListAdapter, for running the app here.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public interface IListAdapter
    {
        int Count { get; }
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    // Rows are (re)built by the adapter's GetView on the next layout after the adapter is set or its data changes,
    // handing each position its old row as convertView, as Android recycles them.
    public class ListView : AdapterView
    {
        IListAdapter adapter;
        bool dirty;
        public ListView(Context context) : base(context) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;

        public IListAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= MarkDirty;
                adapter = value;
                if (value is BaseAdapter b) b.Changed += MarkDirty;
                MarkDirty();
            }
        }
        public void SetAdapter(IListAdapter value) => Adapter = value;

        void MarkDirty() { dirty = true; Post(Layout); }

        internal void Layout()
        {
            if (!dirty) return;
            dirty = false;
            var old = new List<View>();
            for (int i = 0; i < ChildCount; i++) old.Add(GetChildAt(i));
            base.RemoveAllViews();
            int n = adapter?.Count ?? 0;
            // Every row is built, not only those on screen as in Android's ListView, and
            // convertView is matched by position alone, not by view type.
            for (int i = 0; i < n; i++)
            {
                var row = adapter.GetView(i, i < old.Count ? old[i] : null, this);
                if (row != null) base.AddView(row);
            }
        }

        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(position));
            return true;
        }
    }
}
