/*
 * Messenger message carrying the list of transfer payees. Accounts returns the payload that the
 * base message type stores.
 */
using System.Collections.Generic;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;

namespace SelvaVan.Core.Services
{
    public class TransferAccountsUpdatedMesssage : AldevoMessage<IList<TransferPayeeInfo>>
    {
        public IList<TransferPayeeInfo> Accounts { get { return MessageObject; } }

        public TransferAccountsUpdatedMesssage(object sender, IList<TransferPayeeInfo> accounts)
            : base (sender, accounts)
        {
            
        }
    }
}
