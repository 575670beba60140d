/*
 * Turns one account record into a display row whose name, holder line, balance text and closed
 * flag are set through SetProperty, each with its own tag string. The constructor derives these
 * from its arguments, and reads sort order and closed state from the record only when one is
 * given. Name is a second route to AccountName for the option interface.
 */
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class AccountViewModel : RowViewModel, IOptionViewModel
    {
        // Account model
        public BaseAccountInfo AccountInfo;

        // Needed for sortable list
        public int SortOrder;

        private string _accountName;
        public string AccountName 
        {
            get => _accountName;
            set
            {
                SetProperty(ref _accountName, value, "AccountViewModelAllProps Name");
            }
        }

        private string _primaryAccountHolder;
        public string PrimaryAccountHolder 
        {
            get => _primaryAccountHolder;
            set
            {
                SetProperty(ref _primaryAccountHolder, value, "AccountViewModelAllProps");
            }   
        }

        private string _accountBalance;
        public string AccountBalance 
        {
            get => _accountBalance;
            set
            {
                SetProperty(ref _accountBalance, value, "AccountViewModelAllProps AccountBalance");
            }
        }

        private bool _closed;
        public bool Closed 
        {
            get => _closed;
            set
            { 
                SetProperty(ref _closed, value, "AccountViewModelAllProps Closed");
            }
        }

		/// <summary>
		/// Name has no field of its own, so reads and writes through it behave exactly like
		/// AccountName, including the SetProperty call.
		/// </summary>
		public string Name { get => AccountName; set => AccountName = value; }

		/// <summary>
		/// Assignment order is balance, holder line, name, then record-derived values, so each
		/// setter runs once during construction.
		/// </summary>
		public AccountViewModel(BaseAccountInfo info, string accountName, string accountPrimaryDetail, string primaryAccountHolder = null)
            : base()
        {
            AccountInfo = info;

            AccountBalance = accountPrimaryDetail;
            // With a null or empty holder the setter is never called and PrimaryAccountHolder
            // stays null; otherwise a holder X becomes the localized label, then ": ", then X.
            if (!string.IsNullOrEmpty(primaryAccountHolder))
                PrimaryAccountHolder = StringServices.LocalizedString("Accounts_AccountHolder") + ": " + primaryAccountHolder;
            AccountName = accountName;

            // With a null record SortOrder keeps its default 0 and Closed keeps its default false.
            if (info != null)
            { 
                SortOrder = info.SortOrder;
                Closed = info.IsClosed;
            }
        }
    }
}
