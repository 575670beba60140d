/*
 * Chooses the row layout for each item in a payment list by testing its type, and returns that
 * layout's resource id as the recycler view type.
 */
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    public class ManagePaymentTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // Checks run in this order and the first match wins, so a row that is both an
            // IFromToRowViewModel and a NameValueRowViewModel gets FromToRowView. Any unmatched
            // type throws.
            if (forItemObject is IFromToRowViewModel)
                return Resource.Layout.FromToRowView;
            if (forItemObject is ReviewPayBillViewModel.PaymentRowViewModel)
                return Resource.Layout.CardsCellView;
            if (forItemObject is NameValueRowViewModel)
                return Resource.Layout.NameValueRowView;
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
