/*
 * Base data source for a CrossTable: UpdateTable registers this controller with the table and then
 * refreshes it, while subclasses supply the row count through GetCount and fill cells in
 * UpdateCell.
 */
namespace RenvaLia.CrossGUI
{
    public class CrossTableController
    {
        protected CrossTable table;
        public string CellId;
        public CrossTableController(CrossTable table, string cellId)
        {
            this.table = table;
            this.CellId = cellId;
        }


        public virtual CrossView UpdateCell(CrossTableCell view, int Id)
        {
            return view;
        }
        public void UpdateTable()
        {
            table.SetTableControlller(this);
            table.Update();
        }

        public virtual int GetCount() { return 0; }

        public string GetItem(int position)
        {
            return "";
        }

        
    }
}
