/*
 * Messenger message carrying a list of transfer history entries from a sender; HistoryInfos
 * returns the same list that was handed to the base constructor as MessageObject.
 */
using System.Collections.Generic;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;

namespace SelvaVan.Core.Services.Core
{
    public class TransferHistoryUpdateMessage : AldevoMessage<IList<TransferHistoryInfo>>
    {
        #region Properties
        public IList<TransferHistoryInfo> HistoryInfos
        {
            get
            {
                return MessageObject;
            }
        }
        #endregion

        #region .cto
        public TransferHistoryUpdateMessage(object sender, IList<TransferHistoryInfo> infos) : base(sender, infos) { }
        #endregion
    }
}
