/*
 * Maps each transfer-account item to its row layout, returning the layout id as the view type.
 */
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers
{
    public sealed class TransferAccountsTemplateSelector : AldevoTemplateSelector
    {
        protected override int SelectItemViewType(object forItemObject)
        {
            if (forItemObject is TransferAccountsViewModel.TransferAccountRowViewModel)
                return Resource.Layout.TransferAccountRowView;
            // Only TransferAccountRowViewModel is accepted. Anything else throws, and the message
            // shows the item's ToString text rather than its type name.
            throw new MvxException($"Did not recognize item type {forItemObject}");
        }
    }
}
