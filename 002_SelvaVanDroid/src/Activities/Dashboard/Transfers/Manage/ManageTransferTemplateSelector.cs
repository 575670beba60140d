/*
 * Picks the row layout for each item on the scheduled-transfer screens from its type, and uses the
 * layout resource id as the view type.
 */
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Manage
{
    public class ManageTransferTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // The first matching check wins. Rows that fit none of the three types throw an
            // MvxException that names their type.
            if (forItemObject is IFromToRowViewModel)
                return Resource.Layout.FromToRowView;
            if (forItemObject is IWithdrawPostViewModel)
                return Resource.Layout.WithdrawPostRowView;
            if (forItemObject is NameValueRowViewModel)
                return Resource.Layout.NameValueRowView;
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
