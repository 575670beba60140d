/*
 * Maps every transfer account info item to the from-account cell layout. Any other item throws an
 * exception whose message includes the item's text, and for null that text is empty.
 */
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    public sealed class TransferFromSectionTemplateSelector : AldevoTemplateSelector
    {
        protected override int SelectItemViewType(object forItemObject)
        {
            if (forItemObject is TransferAccountInfoViewModel)
                return Resource.Layout.cell_transfer_from_to_account;
			throw new MvvmCross.Platform.Exceptions.MvxException("Did not recognize item type " + forItemObject);
        }
    }
}
