/*
 * Wraps a transfer account as a name/value table row that also reports the account's availability
 * and carries an optional joint owner name, which notifies bindings when changed.
 */
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;
using Conditions;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    public class TransferAccountInfoViewModel : NameValueRowViewModel
    {
        /// <summary>
        /// A public field rather than a property, so reassigning it raises no change notification
        /// and IsAvailable bindings won't refresh.
        /// </summary>
        public TransferAccountInfo TransferAccountInfo;
        private string _jointOwnerName;

        public bool IsAvailable
        {
            // Reads through to the wrapped account, so it throws if the constructor was given
            // null.
            get { return TransferAccountInfo.IsAvailable; }
        }

        public string JointOwnerName
        {
            get { return _jointOwnerName; }
            set { SetProperty(ref _jointOwnerName, value); }
        }

        public TransferAccountInfoViewModel(TransferAccountInfo transferAccountInfo, string name, string value = null) : base(name, value)
        {
            TransferAccountInfo = transferAccountInfo;
        }

        /// <summary>
        /// For an account held with another owner, whose name is shown beside the account.
        /// </summary>
        public TransferAccountInfoViewModel(TransferAccountInfo transferAccountInfo, string jointOwnerName, string name, string value) : this(transferAccountInfo, name, value)
        {
            JointOwnerName = jointOwnerName;
        }
    }
}
