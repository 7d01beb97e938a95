/*
 * Declares a table view redrawn by Update and driven by a CrossTableController.
 */
namespace RenvaLia.CrossGUI
{
    public interface CrossTable
    {
        void Update();
        void SetTableControlller(CrossTableController controller);
    }

}
