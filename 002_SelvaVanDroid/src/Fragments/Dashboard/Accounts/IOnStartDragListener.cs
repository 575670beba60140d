/*
 * Asked to start dragging the given RecyclerView view holder.
 */
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public interface IOnStartDragListener
    {
        void OnStartDrag(RecyclerView.ViewHolder viewHolder);
    }
}
