/*
 * Message carrying the identifier of a cancelled deposit, with DepositId reading back the payload
 * handed to the base message.
 */
using SelvaVan.Core.Messages;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public class DepositCancelledMessage : AldevoMessage<string>
    {
        public DepositCancelledMessage(object sender, string depositId) : base(sender, depositId)
        {
        }

        public string DepositId => MessageObject;
    }
}
