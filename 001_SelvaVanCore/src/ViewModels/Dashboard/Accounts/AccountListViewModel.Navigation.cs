/*
 * Handles the account list's navigation: a tapped row's account is matched to its concrete type,
 * gets an AccountState recorded in LastSelectedAccountType, and is sent to an
 * AccountDetailViewModel closed over that same type. Other members reload the list behind the
 * IsLoading flag, show a loading placeholder detail, register for dialogs and open the ATM
 * locator.
 */
using System.Threading.Tasks;

using MvvmCross.Core.ViewModels;

using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services;
using static SelvaVan.Core.ViewModels.Dialogs.LogoutDialogViewModel;
using SelvaVan.Core.ViewModels.Dialogs;
using System;
using SelvaVan.Core.Services.API.SecureMessages;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        /// <summary>
        /// As an async void method, callers cannot await the dialog registration, and an exception
        /// from it does not reach them.
        /// </summary>
        async void SetForBottomSheetOrNavigation()
        {
            await this.RegisterForDialog();
        }

        async Task ShowLoadingAccountDetail()
        {
            // The placeholder is navigated with LoadingAccountInfo as the type argument, the
            // detail view model the loading pane is registered for.
            var parameters = new AccountDetailParameters<LoadingAccountInfo>(new LoadingAccountInfo());
            await _navigationService.Navigate<AccountDetailViewModel<LoadingAccountInfo>, AccountDetailParameters<LoadingAccountInfo>>(parameters, null);
        }

        async Task ReloadAccounts ()
        {
            // If LoadAccounts throws, the next line is skipped and IsLoading stays true.
            IsLoading = true;
            HeaderViewModel.Heading = StringServices.LocalizedString("");
            await LoadAccounts(true);
            IsLoading = false;
        }

        /// <summary>
        /// A null row clears the whole selection. A row that is not an AccountViewModel is ignored.
        /// An account matching none of the five types is selected but opens no detail and leaves
        /// LastSelectedAccountType unchanged.
        /// </summary>
        async void ShowDetailsForRow(RowViewModel row)
        {
            if (row != null)
            {
                if (row is AccountViewModel)
                {
                    var account = ((AccountViewModel)row).AccountInfo;
                    // Selection happens before the type checks, so the row is highlighted whatever
                    // branch follows.
                    Accounts.SelectItem(row);

                    var share = account as ShareInfo;
                    if (share != null)
                    {
                        // An available balance of 0 counts as Asset and -5 as OverDrawn, so only a
                        // negative balance marks a share overdrawn.
                        LastSelectedAccountType = share.AvailableBalance >= 0 ? AccountState.Asset : AccountState.OverDrawn;
                        // Passing the cast variable makes T infer as ShareInfo rather than
                        // BaseAccountInfo, which picks the matching detail view model; the other
                        // branches rely on the same inference.
                        await DisplayAccountDetail(share);
                        return;
                    }

                    var loan = account as LoanInfo;
                    if (loan != null)
                    {
                        LastSelectedAccountType = AccountState.Liability;
                        await DisplayAccountDetail(loan);
                        return;
                    }

                    var creditCard = account as CreditCardInfo;
                    if (creditCard != null)
                    {
                        LastSelectedAccountType = AccountState.Liability;
                        await DisplayAccountDetail(creditCard);
                        return;
                    }

                    var mortgage = account as MortgageInfo;
                    if (mortgage != null)
                    {
                        LastSelectedAccountType = AccountState.Liability;
                        await DisplayAccountDetail(mortgage);
                        return;
                    }

                    var investment = account as InvestmentInfo;
                    if (investment != null)
                    {
                        LastSelectedAccountType = AccountState.Asset;
                        await DisplayAccountDetail(investment);
                    }
                }

            }
            else
                Accounts.DeselectAll();
        }

        /// <summary>
        /// The navigation target is AccountDetailViewModel&lt;T&gt;, so T must be the concrete
        /// account type.
        /// </summary>
        async Task DisplayAccountDetail<T>(T account) where T : BaseAccountInfo
        {
            var parameters = new AccountDetailParameters<T>(account);
            await _navigationService.Navigate<AccountDetailViewModel<T>, AccountDetailParameters<T>>(parameters, null);
        }

        /// <summary>
        /// Navigates without parameters; as async void, a navigation failure is not returned to the
        /// caller.
        /// </summary>
        async void AddAtm()
        {
            await _navigationService.Navigate<ATMLocator.ATMLocatorViewModel>();
        }
    }
}
