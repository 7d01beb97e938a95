/*
 * Turns a list of shop products into ListView rows showing the image, rank badge, name,
 * description, quantity, price and a buy button, and sends buy taps to the shop controller. The
 * adapter is itself the click listener for every row's button. Each button carries its product Id
 * in Tag, so one OnClick serves all rows. The product list is kept by reference and refilled in
 * place by AddDataInList.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using RenvaLia.Droid.Helpers;
using RenvaLia.Shop;
using RenvaLia.Сonstants;

namespace RenvaLia.Droid.Adapters
{
    sealed class ProductsAdapter : BaseAdapter, View.IOnClickListener
    {
        List<Product> objects;
        Context ctx;
        LayoutInflater lInflater;

        long BlockClick = 0;

        RenvaLia.ScreenControllers.ShopSC controller;


        public ProductsAdapter(Context context, List<Product> data, RenvaLia.ScreenControllers.ShopSC shop)
        {
            ctx = context;
            objects = data;
            controller = shop;
            lInflater = (LayoutInflater)ctx.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count => objects.Count;

        public override Java.Lang.Object GetItem(int position)
        {
            return objects[position].Id.ToString();
        }

        public List<Product> getItems()
        {
            return objects;
        }

        public override long GetItemId(int i)
        {
            return i;
        }

        public override Android.Views.View GetView(int position, Android.Views.View view, ViewGroup parent)
        {
            if (view == null)
            {
                view = lInflater.Inflate(Resource.Layout.ProductListItem, parent, false);
            }

            Product p = getProduct(position);



            (view.FindViewById(Resource.Id.ivImage) as ImageView).SetImageDrawable(ImgConverter.GetDrawable(p.ImageName));

            (view.FindViewById(Resource.Id.ibRank) as ImageView).SetImageBitmap(ImgConverter.GetBitmapByName(RankImages.GetImageName(p.MinRang)));
            (view.FindViewById(Resource.Id.tvProductName) as TextView).Text = p.Name;
            (view.FindViewById(Resource.Id.tvDescription) as TextView).Text = p.Description;
            (view.FindViewById(Resource.Id.tvQuantity) as TextView).Text = Strings.Quantity + ": " + p.Quantity.ToString();
            (view.FindViewById(Resource.Id.tvCoins) as TextView).Text = p.Price.ToString();
            (view.FindViewById(Resource.Id.tvCoins) as TextView).Text = p.Price.ToString();

            // A focusable button inside a ListView row can stop the row from receiving item
            // clicks. Turning focus off keeps the row working while the button stays clickable.
            Button b = view.FindViewById<Button>(Resource.Id.buttonBuy);
            b.Focusable = false;
            b.FocusableInTouchMode = false;
            b.Clickable = true;
            // Products that are not available get a disabled button, so no click reaches OnClick
            // for them.
            b.Enabled = p.IsAvaible;
            // Rows are recycled, so the Tag and the listener are set again on every bind. A reused
            // button therefore always names the product it now shows.
            b.Tag = p.Id;
            b.SetOnClickListener(this);

            return view;
        }

        public Product getProduct(int position)
        {
            return objects[position];
        }

        public void AddDataInList(List<Product> data)
        {

            // A null or empty list leaves the adapter empty, and the view is notified either way.
            objects.Clear();

            if (data != null && data.Count > 0)
            {
                objects.AddRange(data);
                AddRage(data.Count);
            }

            NotifyDataSetChanged();
        }

        public void AddRage(int count)
        {
        }


        public void OnClick(View v)
        {
            // Only buy buttons register this listener, so the cast to Button holds. The Tag set in
            // GetView converts back to the int product Id, which is passed to ShopSC.BuyItem.
            Button b = (Button)v;
            int id = (int)b.Tag;
            controller.BuyItem(id);
        }
    }
}
