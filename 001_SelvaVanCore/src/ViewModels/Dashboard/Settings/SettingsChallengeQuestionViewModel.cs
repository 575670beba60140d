/*
 * Runs the settings security-question challenge and decides what happens after it. Prepare stores
 * the action the challenge guards and its dialog data, and lowers the session to Customer access.
 * The HandleSuccess override caches that the question was answered, raises access to
 * VerifiedCustomer, closes this screen, and then shows either the member number, the MICR account
 * number from a posted request, or personal info. The HandleFailure override signs the member out
 * and sends them to login.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    [Analytics("Settings - Security Question", "Settings")]
    public class SettingsChallengeQuestionViewModel : BaseChallengeQuestionViewModel,
                                                        IMvxViewModel<SettingsChallengeQuestionParameters>
    {
        /// <summary>
        /// Resolved once, when the type is first used; Prepare copies it into the base Title for
        /// each instance.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString("Title_Settings_SecurityQuestion");
        /// <summary>
        /// Chosen in Prepare and read only in HandleSuccess to pick the screen that follows a
        /// correct answer.
        /// </summary>
        private CompletionAction _completeAction;
        public CompletionAction CompleteAction
        {
            get { return _completeAction; }
            set { SetProperty(ref _completeAction, value); }
        }

        private string _dataToDisplayOnDialog;
        public string DataToDisplayOnDialog
        {
            get { return _dataToDisplayOnDialog; }
            set { SetProperty(ref _dataToDisplayOnDialog, value); }
        }

        public override string HelpKey { get { return "HelpKey_Settings_SecurityQuestion"; } }
        private readonly ISettingsRepository _settingsRepo;
        private readonly ILogoutService _logoutService;

        public SettingsChallengeQuestionViewModel(
            ISettingsRepository settingsRepo,
            IFingerprintService fingerprintService,
            ISecureStorageService secureStorage,
            ILoginService loginService,
            ISessionRepository sessionRepo,
            ILogoutService logoutService,
            IAlertService alertService)
            : base(fingerprintService, secureStorage, loginService, sessionRepo, alertService)
        {
            _settingsRepo = settingsRepo;
            _logoutService = logoutService;
        }

        protected async override Task HandleSuccess()
        {
            // Both storage writes run at the same time, and the code waits for both before raising
            // access. Convert.ToString on the enum stores its member name, for example
            // "ShowAccountNumber".
            await Task.WhenAll(_secureStorage.Put(StringServices.SecurityQuestionCacheKey, Convert.ToString(true)),
                                        _secureStorage.Put(StringServices.ChallengeOriginationActionKey, Convert.ToString(CompleteAction)));
            // Undoes the drop to Customer made in Prepare, and only after the cache writes have
            // completed.
            _sessionRepo.CurrentAccessLevel = AccessLevel.VerifiedCustomer;

            if (CompleteAction == CompletionAction.ShowAccountNumber)
            {
                // Nothing is read from the response unless IsSuccess is true, because Value is
                // only used in the else branch.
                var accountResponse = await Load.Get()
                                                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                                .Call(_settingsRepo.FetchMemberNumber, true);

                // If account # call fails, just close the modal.
                if (!accountResponse.IsSuccess)
                {
                    await _navigationService.Close(this);
                }
                else
                {
                    // Both branches close the challenge first, so the account number dialog opens
                    // in its place and not on top of it.
                    await _navigationService.Close(this);

                    // Show Account Number Dialog
                    var displayNumberParams = new AccountNumberDialogParameters(accountResponse.Value.Info);
                    await _navigationService.Navigate<AccountNumberDialogViewModel, AccountNumberDialogParameters>(displayNumberParams);
                }

            }
            else if (CompleteAction == CompletionAction.ShowMicrAccountNumber)
            {
                var sessionRepoInstance = Mvx.Resolve<ISessionRepository>();

                // Resolved from the container at call time, not injected through the constructor.
                var accountService = Mvx.Resolve<IAccountService>();
                // For ShowMicrAccountNumber, DataToDisplayOnDialog carries the JSON request body, not display
                // text, and must deserialize into Request.
                var requestBody = JsonConvert.DeserializeObject<Request>(DataToDisplayOnDialog);
                var getMicrResponse = await Load.Post(requestBody)
                                                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                                .Call(accountService.GetMicrAccountNumber);

                if (!getMicrResponse.IsSuccess)
                {
                    // A failed MICR call closes the screen without showing a dialog. This is the
                    // same as a failed member-number fetch.
                    await _navigationService.Close(this);
                }
                else
                {
                    await _navigationService.Close(this);
                    var displayMicrNumberParams = new MicrAccountNumberDialogParameters(getMicrResponse.Value.Info);
                    await _navigationService.Navigate<MicrAccountNumberDialogViewModel, MicrAccountNumberDialogParameters>(displayMicrNumberParams);
                }

            }
            else
            {
                // Any other CompleteAction value ends up here and opens personal info.
                await _navigationService.Close(this);
                await NavigateTo<PersonalInfoViewModel>();
            }
        }

        public void Prepare(SettingsChallengeQuestionParameters parameter)
        {
            // Must run before HandleSuccess, because both CompleteAction and DataToDisplayOnDialog
            // are read only there.
            CompleteAction = parameter.Action;
            base.Title = SettingsChallengeQuestionViewModel.Title;
            // Keeps the session at Customer level until a correct answer raises it to
            // VerifiedCustomer.
            _sessionRepo.CurrentAccessLevel = AccessLevel.Customer;
            DataToDisplayOnDialog = parameter.DataToDisplayOnDialog;
        }

        protected async override Task HandleFailure(string errorMessage)
        {
            // The base handling for the error message runs first, before the loading flag is
            // cleared and the session is ended.
            await base.HandleFailure(errorMessage);
            IsLoading = false;
            // Logout finishes before login is shown, so the login screen opens with the session
            // already ended.
            await _logoutService.Logout();
            // Replace drops the back stack, so the member cannot go back into the signed-out
            // settings screens.
            await NavigateTo<LoginViewModel>(new Presentation { NavigationStack = Presentation.NavigationStackValue.Replace });
            IsLoading = true;
        }
    }
}
