/*
 * Account screen root with a localized title and two commands, one opening the account list and
 * one opening account detail. Detail is opened with a parameter object built around a new
 * LoadingAccountInfo, whose type also fixes the detail view model's generic type.
 */
using MvvmCross.Core.ViewModels;
using Refit;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services;
using Request = SelvaVan.Core.Models.API.Account.Request;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class AccountsViewModel : LoadableViewModel
    {
        /// <summary>
        /// This static field hides the inherited Title and is read once when the type is first
        /// used, so later language changes do not alter it.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString("ScreenTitle_Accounts");

        public IMvxAsyncCommand ShowAccountListCommand { get; private set; }
        public IMvxAsyncCommand ShowAccountDetailCommand { get; private set; }
        public AccountsViewModel()
        {
            // The base qualifier is needed because the unqualified name resolves to the static
            // field declared above.
            base.Title = Title;


            ShowAccountListCommand = new MvxAsyncCommand(async () =>
            {
                await _navigationService.Navigate<AccountListViewModel>();
            });

            ShowAccountDetailCommand = new MvxAsyncCommand(async () =>
            {
                var navigateArgs = new AccountDetailParameters<LoadingAccountInfo>(new LoadingAccountInfo());

                await _navigationService.Navigate<AccountDetailViewModel<LoadingAccountInfo>, AccountDetailParameters<LoadingAccountInfo>>(navigateArgs);
            });
        }
    }
}
