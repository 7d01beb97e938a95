/*
 * Feeds a ListView with game rows, showing each GameInfo's name, creator and count and reusing a
 * recycled row view when the list supplies one. The list passed to the constructor is kept by
 * reference, and AddDataInList clears and refills it in place before asking the view to redraw.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using RenvaLia.SocketAPI;
using RenvaLia.SocketPaskages;

namespace RenvaLia.Droid.Adapters
{
    sealed class GamesListAdapter : BaseAdapter
    {
        /// <summary>
        /// Holds the caller's own list object, so the refill done by AddDataInList is visible to
        /// whoever passed it in.
        /// </summary>
        List<GameInfo> objects;
        Context ctx;
        LayoutInflater lInflater;

       
        public GamesListAdapter(Context context, List<GameInfo> data)
        {
            ctx = context;
            objects = data;
            lInflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count => objects.Count;

        /// <summary>
        /// Returns the game's Id as a string, which converts implicitly to Java.Lang.Object.
        /// GetItemId returns the row position instead of this value.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return objects[position].Id.ToString();
        }

        public List<GameInfo> getItems()
        {
            return objects;
        }

        public override long GetItemId(int i)
        {
            return i;
        }

        public override View GetView(int position, View view, ViewGroup parent)
        {
            // A null view means no recycled row is available, so one is inflated without attaching
            // it, because the ListView adds it itself. Otherwise the old row's three text fields
            // are overwritten.
            if (view == null)
            {
                view = lInflater.Inflate(Resource.Layout.GameListItem, parent, false);
            }

            GameInfo g = getGame(position);

            (view.FindViewById(Resource.Id.TvGameName) as TextView).Text = g.Name;
            (view.FindViewById(Resource.Id.tvCreator) as TextView).Text = g.Creator;
            (view.FindViewById(Resource.Id.tvCount) as TextView).Text = g.Count;
                        

            return view;
        }

        public GameInfo getGame(int position)
        {
            return objects[position];
        }

        /// <summary>
        /// Replaces the contents rather than appending. A null or empty argument leaves the list
        /// empty, and the redraw is requested in every case.
        /// </summary>
        public void AddDataInList(List<GameInfo> data)
        {

            objects.Clear();

            if (data != null && data.Count > 0)
                objects.AddRange(data);

            NotifyDataSetChanged();
        }

    
    }
}
