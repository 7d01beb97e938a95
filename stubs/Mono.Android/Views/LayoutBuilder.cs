// Stand-in part: builds views from the app's layout XML (Resources/layout/<name>.xml), as Android's inflater does.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace Android.Views
{
    internal static class LayoutBuilder
    {
        internal static View Build(Context ctx, int layoutId)
        {
            string file = ctx.Resources.FindFile(layoutId, "layout") ?? throw new Resources.NotFoundException("Resource ID #0x" + layoutId.ToString("x"));
            return Make(ctx, XDocument.Load(file).Root);
        }

        /// <summary>
        /// Only the attributes handled below are read and the rest are ignored, unlike Android's
        /// inflater; an unknown element throws InvalidOperationException, not InflateException.
        /// </summary>
        static View Make(Context ctx, XElement e)
        {
            string n = e.Name.LocalName;
            var asm = typeof(View).Assembly;
            var type = asm.GetType("Android.Widget." + n) ?? asm.GetType("Android.Views." + n) ?? AppFiles.App?.GetType(n)
                ?? throw new InvalidOperationException("Binary XML file: Error inflating class " + n);
            var v = (View)Activator.CreateInstance(type, ctx);
            string A(string name) => (string)e.Attribute(AppFiles.A + name);
            string Ref(string value) => value.Substring(value.IndexOf('/') + 1);

            if (A("id") is string id) v.Id = AppFiles.IdOf(Ref(id), "id");
            v.LayoutParameters = new ViewGroup.LayoutParams(Size(A("layout_width")), Size(A("layout_height")));
            if (A("visibility") is string vis) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (A("enabled") == "false") v.Enabled = false;
            if (A("background") is string bg)
            {
                if (bg.StartsWith("#")) v.SetBackgroundColor(new Android.Graphics.Color(Colour(bg)));
                else if (bg.StartsWith("@drawable/")) v.SetBackgroundResource(AppFiles.IdOf(Ref(bg), "drawable"));
            }
            if (v is TextView tv && A("text") is string text)
                tv.Text = text.StartsWith("@string/") ? ctx.Resources.GetText(AppFiles.IdOf(Ref(text), "string")) : text;
            if (v is ImageView iv && A("src") is string src && src.StartsWith("@drawable/")) iv.SetImageResource(AppFiles.IdOf(Ref(src), "drawable"));
            if (v is EditText et && A("inputType") is string it && it.Contains("number")) et.InputType = Android.Text.InputTypes.ClassNumber;
            if (v is CheckBox cb) cb.Checked = A("checked") == "true";
            if (v is SeekBar sb)
            {
                if (A("max") is string max) sb.Max = int.Parse(max);
                if (A("progress") is string p) sb.Progress = int.Parse(p);
            }
            if (v is ViewGroup g)
                foreach (var c in e.Elements()) g.AddView(Make(ctx, c));
            return v;
        }

        static int Size(string s)
        {
            if (s == null || s == "wrap_content") return -2;
            if (s == "match_parent" || s == "fill_parent") return -1;
            // Units are stripped, not converted: "16dp" and "16sp" both give 16, where Android
            // scales them by screen density.
            return int.TryParse(s.TrimEnd('d', 'p', 's', 'x'), out int n) ? n : -2;
        }

        static int Colour(string s)
        {
            uint c = Convert.ToUInt32(s.Substring(1), 16);
            return (int)(s.Length <= 7 ? c | 0xFF000000 : c);
        }
    }
}
