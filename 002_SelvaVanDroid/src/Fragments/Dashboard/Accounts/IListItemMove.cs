/*
 * Callback raised when a list item has been moved.
 */
namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public interface IListItemMove
    {
        void OnItemMoved();
    }
}
