/*
 * Drives the settings list on the dashboard's More tab: it builds the selectable rows, keeps a
 * message count badge on a command title, and routes row taps to navigation. The constructor reads
 * the last known message count and subscribes to count changes, which Dispose later removes.
 * Initialize builds the full row list at once on platforms other than iOS. Each time the view
 * appears, LoadSettings fetches personal data, settings info and links together, stores the footer
 * text, links and deposit-balance flag, then rebuilds the rows. Taps reach row through
 * RowSelectedCommand, which runs the row's OnSelected handler and decides which row stays
 * highlighted.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json.Linq;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using MvvmCross.Platform;
using System;
using SelvaVan.Core.Services.API.Settings;
using System.Windows.Input;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.Utilities;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	public class SettingsListViewModel : DashboardTabViewModel
	{
        /// <summary>
        /// Localized once when the type is first used and copied into the base Title in the
        /// constructor, so a later change of language does not update it.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString(StringResources.More_Settings);

        readonly IPlatformInfoService _resolvedPlatformInfoService;
        readonly IPlatformInfoService _platformInfoService;
        readonly IFingerprintService _fingerprintService;
		readonly ISecureStorageService _secureStorage;
		readonly ISettingsRepository _settingsRepo;
		readonly IConfigurationRepository _configRepo;
		readonly ISessionRepository _sessionRepo;
		private readonly IMvxMessenger _messenger;
        readonly ILoginService _loginService;
        readonly ISettingsService _settingsApiService;
        readonly ICardManagementRepository _cardManagementRepo;
        /// <summary>
        /// Kept so Dispose can unsubscribe; holding it also keeps the subscription alive, since an
        /// MvvmCross messenger subscription lasts only while its token is referenced.
        /// </summary>
        readonly MvxSubscriptionToken NumberOfMessagesChangedToken;

        /// <summary>
        /// Fed from the secure messages repository's last count in the constructor and from
        /// NumberOfMessagesChanged messages afterwards.
        /// </summary>
        public int MessageCount
        {
            get
            {
                return _MessageCount;
            }
            set
            {
                SetProperty(ref _MessageCount, value);
                if (MessageButtonAction != null)
                {
                    // Badge text is "99+" above 99, "" for zero or a negative count, and the
                    // number otherwise, e.g. 7 gives "7" and 150 gives "99+". The title is set on
                    // every assignment, so the constructor assigns the count again once the
                    // command exists.
                    MessageButtonAction.Title = _MessageCount > 99 ? "99+" : _MessageCount <= 0 ? "" : _MessageCount.ToString();
                }
            }
        }
        int _MessageCount;

        public UserCommand MessageButtonAction
        {
            get
            {
                return _MessageButtonAction;
            }
            set
            {
                SetProperty(ref _MessageButtonAction, value);
            }
        }
        UserCommand _MessageButtonAction;

        public override string HelpKey
        {
            get { return HelpSectionKeys.Settings; }
        }

        public SettingsListViewModel(IPlatformInfoService platformInfoService, IFingerprintService fingerprintService, ISecureStorageService secureStorage,
		                             ISettingsRepository settingsRepo, IConfigurationRepository configRepo, ISessionRepository sessionRepo, IMvxMessenger messenger, 
		                             ILoginService loginService, ISettingsService settingsService, ICardManagementRepository cardManagementRepo)
		{
            this._platformInfoService = platformInfoService;
            this._settingsRepo = settingsRepo;
			this._configRepo = configRepo;
            this._settingsApiService = settingsService;
			_resolvedPlatformInfoService = Mvx.Resolve<IPlatformInfoService>();
			_fingerprintService = fingerprintService;
			_sessionRepo = sessionRepo;
			_messenger = messenger;
            _loginService = loginService;
            _secureStorage = secureStorage;
            _cardManagementRepo = cardManagementRepo;
            // This command and the logout row both open the same logout dialog through DoLogout.
            _LogoutDialogCommand = new UserCommand(DoLogout, StringServices.LocalizedString(StringResources.MoreLogout));

            // An empty Disclaimer is what makes LoadSettings fetch. It stays empty until a
            // settings fetch succeeds with a non-empty footer, so a failed or empty result is
            // fetched again on the next appearance.
            Disclaimer = "";

            base.Title = SettingsListViewModel.Title;
            MessageCount = Mvx.Resolve<ISecureMessagesRepository>().LastMessageCount;

			// Count changes published by SecureMessagesRepository go to
			// HandleNumberOfMessagesChanged, which sets MessageCount and so refreshes the badge.
			NumberOfMessagesChangedToken = messenger.Subscribe<SecureMessagesRepository.NumberOfMessagesChanged>(HandleNumberOfMessagesChanged);

            // Plain concatenation of the localized prefix and the platform version; the footer row
            // copies this string whenever SetRows runs.
            Version = StringResources.Version + platformInfoService.Version;

            // The count set above is applied again once the command exists, so its title shows it.
            MessageButtonAction = new AsyncUserCommand(DoMessageCenter);
            MessageCount = _MessageCount;
        }

        bool _UpdateSettingsBackEnd;
        /// <summary>
        /// Private property over _UpdateSettingsBackEnd that holds the total-deposit-balance flag
        /// from the last successful settings fetch.
        /// </summary>
        bool _TotalDepositBalanceFlag
        {
            get { return _UpdateSettingsBackEnd; }
            set { _UpdateSettingsBackEnd = value; }
        }

        public UserCommand LogoutDialogCommand
        {
            get 
            {
                return _LogoutDialogCommand;
            }
            set
            {
                SetProperty(ref _LogoutDialogCommand, value);
            }
        }
        /// <summary>
        /// Placeholder until the constructor replaces it with the logout command.
        /// </summary>
        UserCommand _LogoutDialogCommand = UserCommand.Default;

        /// <summary>
        /// SetRows clears and refills this one instance instead of assigning a new collection, so
        /// views bound to it keep the same collection and see the change.
        /// </summary>
        public MvxObservableCollection<RowViewModel> Rows
        {
            get 
            {
                return _Rows;
            }
            private set
            {
                _Rows = value;
            }
        }
        MvxObservableCollection<RowViewModel> _Rows = new MvxObservableCollection<RowViewModel>();
            
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                SetProperty(ref _Version, value);
            }
        }
        string _Version;

		public string Disclaimer
		{
			get
			{
				return _Disclaimer;
			}
			set
			{
				SetProperty(ref _Disclaimer, value);
			}
		}
		string _Disclaimer;

        public string LegalLink
        {
            get
            {
                return _LegalLink;
            }
            set
            {
                SetProperty(ref _LegalLink, value);
            }
        }
        /// <summary>
        /// Starts empty rather than null, so the null check in DoLegal passes even before the links
        /// have loaded.
        /// </summary>
        string _LegalLink = "";

        public string ReferFriendsLink
        {
            get
            {
                return _ReferFriendsLink;
            }
            set
            {
                SetProperty(ref _ReferFriendsLink, value);
            }
        }
        string _ReferFriendsLink;

        public string AccessibilityLink
        {
            get
            {
                return _AccessibilityLink;
            }
            set
            {
                SetProperty(ref _AccessibilityLink, value);
            }
        }
        string _AccessibilityLink = "";

        /// <summary>
        /// Only platforms other than iOS get rows here, built with the current Version and the
        /// still-empty Disclaimer; on iOS the list stays empty until LoadSettings calls SetRows.
        /// The platform name is upper-cased first, so "iOS" and "ios" both match.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            if (!Mvx.Resolve<IPlatformInfoService>().Platform.ToUpper().Equals("IOS"))
            {
                SetRows(false);
            }
        }

        /// <summary>
        /// Runs only while Disclaimer is null or empty, so after one successful load with a
        /// non-empty footer, later appearances skip the network calls and keep the current rows.
        /// </summary>
        private async Task LoadSettings()
        {
            if (string.IsNullOrEmpty(Disclaimer))
			{
				IsLoading = true;

				// All three loads are started before any await, so they run concurrently;
				// Task.WhenAll below waits until every one has finished.
				var personalData = Load.Get().Call<bool, Models.API.Settings.PersonalData.Response>(_settingsRepo.FetchPersonalInfo, false);

                var settingsInfo = Load.Get().Call<bool, Models.API.Settings.SettingsInfo.Response>(_settingsRepo.FetchSettingsInfo, true);

                var links = Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call<bool, Models.API.Configuration.Links.Response>(_configRepo.FetchLinks, false);

				await Task.WhenAll(personalData, settingsInfo, links);

				// On failure Disclaimer keeps its empty value, so the next ViewAppearing tries
				// again.
				if (settingsInfo.Result.IsSuccess)
                {
                    Disclaimer = settingsInfo.Result.Value.SettingsFooter;
                    _TotalDepositBalanceFlag = settingsInfo.Result.Value.TotalDepositBalanceFlag;
                    // Saves the flag under the key the App and Login screen reads for its total
                    // deposit switch.
                    _settingsService.AddOrUpdateValue(Constants.SettingsKeys.AggregateBalanceEnabled, _TotalDepositBalanceFlag);
                }
                if (links.Result.IsSuccess)
                {
                    // Written to the backing fields, so no change notification is raised; the
                    // links are read only when a row is tapped. If the fetch fails, the links keep
                    // their earlier values.
                    _LegalLink = links.Result.Value.Legal;
                    _ReferFriendsLink = links.Result.Value.REFERFRIEND;
                    _AccessibilityLink = links.Result.Value.Accessibility;
                }
                // Rebuilt after the fetches so the footer row gets the new Disclaimer. This also
                // runs when both fetches failed, and it resets the highlight to card management.
                SetRows(false);
                IsLoading = false;
			}
        }

        #region Message methods
        /// <summary>
        /// async void, so an exception from LoadSettings is not caught by the caller. LoadSettings
        /// resumes on the calling context, so the property sets after its await stay on the UI
        /// thread.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await LoadSettings().ConfigureAwait(false);
        }

		public void HandleNumberOfMessagesChanged(SecureMessagesRepository.NumberOfMessagesChanged message)
		{
			MessageCount = message.Messages;
		}

		/// <summary>
		/// Runs as the badge button's AsyncUserCommand and opens the message center.
		/// </summary>
		public async Task DoMessageCenter()
		{
            await _navigationService.Navigate<MessagesContainerViewModel>();
        }
        #endregion

        /// <summary>
        /// Each read returns a new command that wraps row, so the view gets a fresh instance every
        /// time it binds.
        /// </summary>
        public ICommand RowSelectedCommand
        {
            get
            {
                return new MvxCommand<RowViewModel>(row);
            }
        }

        /// <summary>
        /// Delegates to the collection's GetSelectedItemIndex extension; the highlight kept by row
        /// and SetRows decides what it finds.
        /// </summary>
        public int SelectedRowIndex()
        {
            return Rows.GetSelectedItemIndex();
        }

        /// <summary>
        /// Unsubscribes with the stored token so the messenger stops calling
        /// HandleNumberOfMessagesChanged on a disposed model.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            _messenger.Unsubscribe<SecureMessagesRepository.NumberOfMessagesChanged>(NumberOfMessagesChangedToken);
        }

        /// <summary>
        /// The handler runs only when it is set and the row is enabled, but the selection step
        /// below runs for any row. For a row that does not deselect automatically, all rows are
        /// cleared and the tapped one stays highlighted. For example, tapping Profile navigates to
        /// ProfileViewModel and moves the highlight from card management to Profile. Rows that
        /// deselect automatically leave the highlight where it was.
        /// </summary>
        private void row(RowViewModel me)
        {
            if (me.OnSelected != null)
            {
                if (me.Enabled)
                {
                    me.OnSelected();
                }
            }
            if (!me.DeselectAutomatically)
            {
                Rows.DeselectAll();
                me.Selected = true;
            }
        }

        /// <summary>
        /// Each call creates fresh row objects, so any earlier highlight is lost and card
        /// management is selected again. The compact list has five rows and the full list nine,
        /// with the footer last. The footer copies Version and Disclaimer as they are now, so call
        /// this after either of them changes.
        /// </summary>
        private void SetRows(bool compactList = true)
        {
            var cardManagementRow = new CardManagementRowViewModel();
            var profileRow = new ProfileRowViewModel();
            var appLoginRow = new AppLoginRowViewModel();
            var helpRow = new HelpRowViewModel();
            var legalRow = new LegalRowViewModel();
            var logoutRow = new LogoutRowViewModel();
            var referFriendsRow = new ReferFriendsRowViewModel();
            var accessibilityRow = new AccessibilityRowViewModel();
            var settingsFooterRow = new SettingsFooterRowViewModel(Version, Disclaimer);

            helpRow.OnSelected = () =>
                {
                    ShowHelpCommand.Execute();
                };

            cardManagementRow.OnSelected = () =>
            {
                DoCardManagement();
            };
            cardManagementRow.Selected = true;

            profileRow.OnSelected = () =>
                {
                    DoProfile();
                };
            appLoginRow.OnSelected = () =>
                {
                    doAppLogin();
                };
            legalRow.OnSelected = () =>
            {
                DoLegal();
            };

            referFriendsRow.OnSelected = () =>
                {
                    DoReferFriends();
                };

            accessibilityRow.OnSelected = () =>
            {
                DoAccessibility();
            };
            logoutRow.OnSelected = () =>
                {
                    DoLogout();
                };

            var rows = new MvxObservableCollection<RowViewModel>();
            if (compactList)
            {
                rows.AddRange(new RowViewModel[] { cardManagementRow, profileRow, appLoginRow, helpRow, logoutRow });
            }
            else
            {
                rows.AddRange(new RowViewModel[] { cardManagementRow, accessibilityRow, referFriendsRow, profileRow, appLoginRow,
                                                   helpRow, legalRow, logoutRow, settingsFooterRow });
            }

            Rows.Clear();
            Rows.AddRange(rows);
        }

        /// <summary>
        /// async void, like the other navigation helpers below, so the row lambdas can call it
        /// without awaiting; an exception from Navigate does not reach the caller.
        /// </summary>
        private async void DoCardManagement()
        {
            await _navigationService.Navigate<CardManagementViewModel>();
        }

        private async void DoReferFriends()
        {
            var parameters = new WebViewParameters(_ReferFriendsLink, StringServices.LocalizedString(StringResources.More_Settings_Refer));
            await _navigationService.Navigate<WebViewModel, WebViewParameters>(parameters);
        }

        private async void DoProfile()
        {
            await _navigationService.Navigate<ProfileViewModel>();
        }

        private async void doAppLogin()
        {
            await _navigationService.Navigate<AppLoginViewModel>();
        }

        /// <summary>
        /// Navigates only when the link is not null. The page title comes from the same localized
        /// resource as the Legal row's label.
        /// </summary>
        private async void DoLegal()
        {
            if (_LegalLink != null)
            {
                var parameters = new WebViewParameters(_LegalLink, StringServices.LocalizedString(StringResources.More_Settings_Legal));
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(parameters);
            }
        }

        private async void DoAccessibility()
        {
            if (_AccessibilityLink != null)
            {
                var parameters = new WebViewParameters(_AccessibilityLink, StringServices.LocalizedString(StringResources.More_Settings_Accessibility));
                await _navigationService.Navigate<WebViewModel, WebViewParameters>(parameters);
            }
        }

        /// <summary>
        /// Shared by the logout row and LogoutDialogCommand; it only opens the dialog and does not
        /// log out itself.
        /// </summary>
        private async void DoLogout()
        {
            await _navigationService.Navigate<LogoutDialogViewModel>();
        }

        /// <summary>
        /// Sets DeselectAutomatically to false, so row keeps this row highlighted after a tap. The
        /// profile and app login rows do the same.
        /// </summary>
        public class CardManagementRowViewModel : NameValueRowViewModel
        {
            public CardManagementRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_CardManagement))
            {
                Image = Image.SettingsCardManagement;
                DeselectAutomatically = false;
            }
        }

        /// <summary>
        /// Like the help, legal, accessibility and logout rows, this row sets DeselectAutomatically
        /// to true, so tapping it leaves the highlight on the row that was selected before.
        /// </summary>
        public class ReferFriendsRowViewModel : NameValueRowViewModel
        {
            public ReferFriendsRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Refer))
            {
                Image = Image.SettingsReferFriends;
                DeselectAutomatically = true;
            }
        }

        public class ProfileRowViewModel : NameValueRowViewModel
        {
            public ProfileRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Profile))
            {
                Image = Image.SettingsProfile;
                DeselectAutomatically = false;
            }
        }
        public class AppLoginRowViewModel : NameValueRowViewModel
        {
            public AppLoginRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_AppLogin))
            {
                Image = Image.SettingsApplogin;
                DeselectAutomatically = false;
            }
        }
        public class HelpRowViewModel : NameValueRowViewModel
        {
            public HelpRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Help))
            {
                Image = Image.SettingsHelp;
                DeselectAutomatically = true;
            }
        }
        public class LegalRowViewModel : NameValueRowViewModel
        {
            public LegalRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Legal))
            {
                Image = Image.SettingsLegal;
                DeselectAutomatically = true;
            }
        }

        public class AccessibilityRowViewModel : NameValueRowViewModel
        {
            public AccessibilityRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Accessibility))
            {
                Image = Image.SettingsAccessibility;
                DeselectAutomatically = true;
            }
        }
        public class LogoutRowViewModel : NameValueRowViewModel
        {
            public LogoutRowViewModel() : base(StringServices.LocalizedString(StringResources.More_Settings_Logout))
            {
                Image = Image.SettingsLogout;
                DeselectAutomatically = true;
            }
        }

        /// <summary>
        /// Shows the version and disclosure text at the foot of the full list only; the compact
        /// list leaves it out.
        /// </summary>
        public class SettingsFooterRowViewModel : RowViewModel
        {
            public SettingsFooterRowViewModel(string version, string disclosure, bool enabled = false) : base(enabled)
            { //Default is false.  The row cannot be selected.
                // Copies of the parent's Version and Disclaimer taken when SetRows ran. Later
                // changes to the parent do not reach this row until the list is rebuilt.
                Version = version;
                Disclosure = disclosure;
            }
            public string Version
            {
                get
                {
                    return _Version;
                }
                set
                {
                    SetProperty(ref _Version, value);
                }
            }

            public string Disclosure
            {
                get
                {
                    return _Disclosure;
                }
                set
                {
                    SetProperty(ref _Disclosure, value);
                }
            }
            string _Version;
            string _Disclosure;
        }
    }
}
