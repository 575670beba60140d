/*
 * Shows an account's masked MICR number as a selectable row and, when the row is selected, reveals
 * the full number. A bank-level session fetches the number at once and shows it in a dialog. Any
 * other session is sent first through an OTP code screen or a challenge question, chosen by the
 * stored authentication mode. That step is given the serialized account request and a completion
 * action, so the fetch can run once the check passes.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class MicrNumberViewModel : ActionableAccountInfoViewModel
    {
        BaseAccountInfo _accountInfo = null;
        public BaseAccountInfo AccountInfo
        {
            get { return _accountInfo; }
            set { SetProperty(ref _accountInfo, value); }
        }

        /// <summary>
        /// Only the masked form is shown as Value; the full number is fetched only on selection,
        /// and enabled = false makes selection do nothing.
        /// </summary>
        public MicrNumberViewModel(string maskedMicrNumber, BaseAccountInfo account, bool enabled = true)
        {
            Name = "MICR Number".LocalizedString();
            Value = maskedMicrNumber;

            Enabled = enabled;

            AccountInfo = account;
        }

        #region SelectionAction

        protected override async Task DoSelectedCommand()
        {
#pragma warning disable 4014
            // A disabled row returns before any service is resolved, so no request or navigation
            // happens.
            if (Enabled == false) return;
            var sessionRepository = Mvx.Resolve<ISessionRepository>();

            var accountService = Mvx.Resolve<IAccountService>();

            // Only the Bank access level may fetch the full number without another check; every
            // other level goes through authentication.
            if (sessionRepository.CurrentAccessLevel == AccessLevel.Bank)
            {

                // The loadable-property option ties this view model's loading state to the call
                // while the request runs.
                var result = await Load.Post<Request>(AccountVisitors.GetAccountDetailPostBody(AccountInfo)).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<StringResponse>(accountService.GetMicrAccountNumber);

                // On an error result no dialog opens; the method just returns without further
                // handling here.
                if (result.IsError) return;

                var dialogParameters = new MicrAccountNumberDialogParameters(result.Value.Info);

                await _navigationService.Navigate<MicrAccountNumberDialogViewModel, MicrAccountNumberDialogParameters>(dialogParameters);
            }
            else
            {


                // The same account body is serialized to JSON here and handed on with
                // CompletionAction.ShowMicrAccountNumber, so the fetch can run once the check passes.
                var body = JsonConvert.SerializeObject(AccountVisitors.GetAccountDetailPostBody(AccountInfo));

                // A missing setting falls back to OTP, so the code screen is the default and the
                // challenge question is used only when another type is stored.
                if (_settingsService.GetValue(Constants.SecurityKeys.AuthenticationMode, Constants.SecurityKeys.AuthModeOTP, false).Equals(Constants.SecurityKeys.AuthModeOTP))
                {
                    // This is set on the type itself just before navigating, so the code screen
                    // opens as a modal for this flow. It is not reset here afterwards.
                    AuthenticationCodeViewModel.PresentAsModel = true;

                    var viewModelParams = new AuthenticationCodeParameters(CompletionAction.ShowMicrAccountNumber, body);

                    await _navigationService.Navigate<AuthenticationCodeViewModel, AuthenticationCodeParameters>(viewModelParams);
                }
                else
                {
                    var viewModelParams = new SettingsChallengeQuestionParameters(CompletionAction.ShowMicrAccountNumber, body);

                    await _navigationService.Navigate<SettingsChallengeQuestionViewModel, SettingsChallengeQuestionParameters>(viewModelParams);
                }

            }

#pragma warning restore 4014
        }

        #endregion
    }
}
