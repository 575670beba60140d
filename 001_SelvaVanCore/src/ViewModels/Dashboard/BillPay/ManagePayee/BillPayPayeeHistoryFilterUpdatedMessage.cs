/*
 * Declares the messenger message that carries an updated payee history filter to subscribers. Its
 * sender is passed on to MvxMessage.
 */
using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
    public sealed class BillPayPayeeHistoryFilterUpdatedMessage : MvxMessage
    {
        public BillPayPayeeHistoryFilter Filter;

        public BillPayPayeeHistoryFilterUpdatedMessage(object sender) : base(sender)
        {
        }
    }
}
