/*
 * Lets the user reorder the account list by dragging rows vertically, with swiping turned off.
 * While a row is dragged, CanDropOver refuses spacer and divider rows as targets and OnMove passes
 * each position change to the adapter's OnItemMove. ClearView runs once the drag ends and calls
 * the adapter's OnItemMoved, so the move is finished after the last step.
 */
using Android.Support.V7.Widget;
using SelvaVan.Droid.Fragments.Dashboard.Accounts;
using ItemTouchHelper = Android.Support.V7.Widget.Helper.ItemTouchHelper;

namespace SelvaVan.Droid
{
    public class AccountListItemTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        public AccountListItemTouchHelperCallback(AccountListAdapter adapter) 
            : base(ItemTouchHelper.Up | ItemTouchHelper.Down, 0)
        {
        }

        public override bool CanDropOver(RecyclerView recyclerView, RecyclerView.ViewHolder current, RecyclerView.ViewHolder target)
        {
            // View types here are layout resource ids, so a row's type tells whether it is a
            // spacer or a divider.
            return target.ItemViewType != Resource.Layout.dashboard_accounts_list_item_space 
                && target.ItemViewType != Resource.Layout.dashboard_accounts_list_item_divider;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder source, RecyclerView.ViewHolder target)
        {
            var fromPosition = source.AdapterPosition;
            var toPosition = target.AdapterPosition;

            var adapter = recyclerView.GetAdapter() as AccountListAdapter;
            adapter.OnItemMove(fromPosition, toPosition);

            // Returning true tells ItemTouchHelper the move was applied, so it keeps tracking the
            // dragged row at its new position.
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // No-op.
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var adapter = recyclerView.GetAdapter() as AccountListAdapter;
            adapter.OnItemMoved();
        }
    }
}
