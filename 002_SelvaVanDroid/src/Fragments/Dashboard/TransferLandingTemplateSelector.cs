/*
 * Picks a cell layout for each transfer landing command. The accounts and history commands get
 * dedicated layouts.
 */
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public class TransferLandingTemplateSelector : AldevoTemplateSelector<UserCommand>
    {
        protected override int SelectItemViewType(UserCommand forItemObject)
        {
            if (forItemObject is TransferLandingViewModel.TransferAccountsAsyncUserCommand)
                return Resource.Layout.horizontal_entry_cell;

            if (forItemObject is TransferLandingViewModel.TransferHistoryAsyncUserCommand)
                return Resource.Layout.recent_history_cell;

            // Every other command, null included, falls back to the boxed entry cell instead of
            // throwing.
            return Resource.Layout.boxed_entry_cell;
        }
    }
}
