/*
 * Feeds an Android ListView from a CrossTableController. The adapter asks the controller for the
 * row count and items. For each visible row it inflates the controller's cell layout and lets the
 * controller fill that row through a CellDroid, whose Find* methods search only inside the row.
 * Nothing appears until SetTableControlller attaches a controller, and Update must be called when
 * the controller's data changes.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace RenvaLia.CrossGUI
{
    sealed class TableDroid : BaseAdapter, CrossTable
    {
        CrossAct activity;
        LayoutInflater lInflater;
        CrossTableController controller;
        ListView table;
        string cellName;
        int layautId;
        long BlockClick = 0;

        public TableDroid(CrossAct context, string name, ListView table)
        {
            activity = context;

            lInflater = (LayoutInflater)activity.GetSystemService(Context.LayoutInflaterService);
            this.table = table;

        }

        /// <summary>
        /// Reports zero rows while no controller is attached, so the ListView never calls into a
        /// null controller.
        /// </summary>
        public override int Count => controller == null ? 0 : controller.GetCount();

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// view is the recycled row Android offers, and a new one is inflated only when none is
        /// offered. A recycled row still shows the content of its previous position, so UpdateCell
        /// has to set every child it uses.
        /// </summary>
        public override View GetView(int posit, View view, ViewGroup parent)
        {
            // Without a controller or cell layout the offered view is returned unchanged, and it
            // may be null.
            if (controller == null || cellName == null) return view;
            if (view == null)
            {
                view = lInflater.Inflate(layautId, parent, false);
            }

            // A new CellDroid is created on each call. Wrapper constructors reset the touch
            // listener, so handlers set through wrappers from earlier calls on a recycled row stop
            // firing.
            controller.UpdateCell(new CellDroid(activity, view), posit);
            return view;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return controller.GetItem(position);
        }

        public void Update()
        {
            if (controller == null || cellName == null) return;
            // Makes the ListView read Count again and rebind the visible rows.
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The controller's CellId is resolved as a layout resource name. The adapter is attached
        /// only the first time, so later calls swap controller and layout without a refresh until
        /// Update is called.
        /// </summary>
        public void SetTableControlller(CrossTableController controller)
        {
            this.controller = controller;
            cellName = controller.CellId;
            layautId = FindLayoutId(cellName);
            if (table.Adapter == null) table.Adapter = this;
        }

        int FindLayoutId(string name)
        {
            return activity.Resources.GetIdentifier(name, "layout", activity.BaseContext.PackageName);
        }
    }

    /// <summary>
    /// Wraps one inflated row. Ids are resolved by name just as in CrossAct, but the search is
    /// limited to this row, so each row reaches its own child views.
    /// </summary>
    class CellDroid : ViewDroid, CrossTableCell
    {

        public CellDroid(CrossAct activity, View view) : base(activity, view, null)
        {

        }

        public CrossButton FindButton(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            Button but = view.FindViewById<Button>(id);
            return new ButtonDroid(activity, but, name);
        }

        public CrossCheckBox FindCheckBox(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            CheckBox checkBox = view.FindViewById<CheckBox>(id);
            return new CheckBoxDroid(activity, checkBox, name);
        }

        public CrossImageButton FindImageButton(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            ImageButton but = view.FindViewById<ImageButton>(id);
            return new ImageButtonDroid(activity, but, name);
        }

        public CrossImageView FindImageView(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            ImageView img = view.FindViewById<ImageView>(id);
            return new ImageViewDroid(activity, img, name);
        }

        public CrossTextField FindTextField(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            EditText editText = view.FindViewById<EditText>(id);
            return new TextFieldDroid(activity, editText, name);
        }

        public CrossTextLabel FindTextLabel(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            TextView textView = view.FindViewById<TextView>(id);
            return new TextLabelDroid(activity, textView, name);
        }

        public CrossView FindView(string name)
        {
            int id = activity.Resources.GetIdentifier(name, "id", activity.BaseContext.PackageName);
            View childView = view.FindViewById(id);
            return new ViewDroid(activity, childView, name);
        }
    }
}
