/*
 * Backs a profile settings screen made of two tappable rows: one reveals the member number and one
 * opens personal info. Initialize fills Rows and attaches a handler to each row, and
 * RowSelectedCommand runs that handler when the view reports a tap. Revealing the number depends
 * on the session's access level and on a stored authentication-mode setting. A verified session
 * loads the number, stores it in MemberNumberString and shows it in a dialog. Any other session is
 * sent to a verification screen first.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Help;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
    [Analytics("Profile", "Settings")]
    public class ProfileViewModel : LoadableViewModel
    {
        public override string HelpKey { get { return "_TABMORE__PROFILELOGOFF_PROF"; } }

        /// <summary>
        /// A new command object is built on every read of this property. A tap is ignored when the
        /// row has no OnSelected handler or when its Enabled is false.
        /// </summary>
        public ICommand RowSelectedCommand { get { return new MvxCommand<RowViewModel>(row => { if (row.OnSelected != null && row.Enabled != false) row.OnSelected(); }); } }


        /// <summary>
        /// The membership row in Initialize is built from this value as it stands at that moment. A
        /// later fetch updates this property but not the text already passed to that row.
        /// </summary>
        string _memberNumberString = "";
        public string MemberNumberString
        {
            get { return _memberNumberString; }
            set { this.SetProperty(ref _memberNumberString, value, "MemberNumberString"); }
        }

        private ObservableCollection<RowViewModel> _rows = new ObservableCollection<RowViewModel>();
        public ObservableCollection<RowViewModel> Rows
        {
            get { return _rows; }
            set { this.SetProperty(ref _rows, value, "Rows"); }
        }

        private readonly ISessionRepository _sessionStore;
        private readonly ISettingsRepository _settingsRepo;

        public ProfileViewModel(ISessionRepository sessionRepo, ISettingsRepository settingsRepo)
        {
            _sessionStore = sessionRepo;
            Title = StringServices.LocalizedString("VIEW_SETTINGS_PROFILE");
            _settingsRepo = settingsRepo;
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            var row = new UpdateInfoRowViewModel();
            // This row is added before the update-info row, so it appears first in the list.
            var r = new MembershipNumberViewModel(MemberNumberString.Mask());
            r.OnSelected = HideMemberNumber;
            Rows.Add(r);
            row.OnSelected = ShowBankProfile;
            Rows.Add(row);
        }

        /// <summary>
        /// Runs from a row tap as async void, so exceptions here are not observed by the caller.
        /// Despite the name, this reveals the full number: an already verified session fetches it
        /// directly, otherwise the member must pass an emailed code or a security question first.
        /// </summary>
        private async void HideMemberNumber()
        {
            // Only this access level fetches the number directly; every other level goes through
            // one of the verification branches below.
            if (_sessionStore.CurrentAccessLevel== AccessLevel.RefreshTokenRetrieved)
            {
                var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_settingsRepo.FetchMemberNumber, false);

                // On an error nothing is shown and MemberNumberString keeps its previous value.
                if(!response.IsError)
                {
                    MemberNumberString = response.Value.Info;
                    await _navigationService.Navigate<AccountNumberDialogViewModel, AccountNumberDialogParameters>(new AccountNumberDialogParameters(MemberNumberString));
                }
            }
            else if(_settingsService.GetValue(Constants.SecurityKeys.AuthenticationMode, Constants.SecurityKeys.AuthModeOTP, false).Equals(Constants.SecurityKeys.AuthModeOTP))
            {
                // This assignment goes through the type name, so it is static state and stays in
                // effect for later navigations to that screen.
                AuthenticationCodeViewModel.PresentAsModel = false;
                // CompletionAction.ShowAccountNumber tells the verification screen what to resume
                // once it succeeds.
                await _navigationService.Navigate<AuthenticationCodeViewModel, AuthenticationCodeParameters>(new AuthenticationCodeParameters(CompletionAction.ShowAccountNumber, String.Empty));
            }
            else
            {
                // This branch is reached whenever the stored authentication mode is anything other
                // than the OTP value.
                var parameters = new SettingsChallengeQuestionParameters(CompletionAction.ShowAccountNumber, String.Empty);
                await _navigationService.Navigate<SettingsChallengeQuestionViewModel, SettingsChallengeQuestionParameters>(parameters);
            }
        }

        /// <summary>
        /// Handler for the update-info row; it only opens the personal info screen.
        /// </summary>
        async private void ShowBankProfile()
        {
            await _navigationService.Navigate<PersonalInfoViewModel>();
        }
    }
}
