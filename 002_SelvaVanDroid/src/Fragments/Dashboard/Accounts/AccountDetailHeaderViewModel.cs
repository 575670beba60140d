/*
 * A header row for the account detail list, holding one title string. SetProperty raises change
 * notification, so bound views update when Header is reassigned.
 */
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public class AccountDetailHeaderViewModel: MvxViewModel, IAccountDetailRow
    {
        private string _Header;
        public string Header
        {
            get { return _Header; }
            set { SetProperty(ref _Header, value); }
        }

        public AccountDetailHeaderViewModel( string Title ): base()
        {
            Header = Title;
        }
    }
}
