/*
 * Builds the App and Login settings screen as a list of switch and action rows. Each row is bound
 * to a handler here that reads or writes flags through _settingsService. Initialize reads the
 * stored flags, creates the rows with their starting states and callbacks, and adds the
 * fingerprint row only when the device reports a biometric type. Turning PIN or fingerprint on
 * hands off to PIN screens by navigation. The real switch state is applied later, when a
 * PinUpdatedMessage arrives and OnPinUpdated rereads the stored flags. The messenger subscription
 * made in the constructor is released in Dispose.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using System.Linq;
using System.Runtime.CompilerServices;
using SelvaVan.Core.Services.Analytics;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.Models.API;
using MvvmCross.Core;
using SelvaVan.Core.Services.API.SecureMessages;
using System.Security;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Settings;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.Services.API;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	/// <summary>
	///     Settings View
	/// </summary>
	[Analytics ("App and Login", "Settings")]
	public class AppLoginViewModel
		: LoadableViewModel
	{
		#region Fields
		/// <summary>
		/// Row references are kept so the handlers can change On and Enabled after the rows are
		/// built; FingerprintRow stays null when no biometric type is supported, so each handler
		/// checks it before use.
		/// </summary>
		public ShowTotalDepositSwitchRowViewModel TotalBalanceRow;
		public BalancePreviewSwitchRowViewModel BalancePreviewRow;
		public PinSwitchRowViewModel PinSwitchRow;
		public FingerprintSwitchRowViewModel FingerprintRow;
		public UpdatePin UpdatePinRow;


		private readonly Services.IPlatformInfoService platformInfoService;
		private readonly Services.IFingerprintService fingerprintService;
		private readonly Services.ISecureStorageService secureStorage;
		private readonly Services.ISettingsRepository settingsRepo;
		private readonly Services.IConfigurationRepository configRepo;
		private readonly Services.ISessionRepository sessionRepo;
		private readonly IMvxMessenger messenger;
		private readonly Services.API.Login.ILoginService loginService;
		private readonly Services.API.Settings.ISettingsService settingsService;
		private readonly MvxSubscriptionToken pinUpdatedToken;

		public override string HelpKey => "AppLoginHelp";

		/// <summary>
		/// Each flag reads the stored setting on every access and gives false when the key is
		/// absent, so it reflects the latest write, including writes made by the PIN screens.
		/// </summary>
		private bool enablePinFlag
		{
			get
			{
				return _settingsService.Contains(Constants.SettingsKeys.PinEnabled) ? _settingsService.GetValue<bool>(Constants.SettingsKeys.PinEnabled, defaultValue: false) : false;
			}
		}
		private bool enableFingerprintFlag
		{
			get
			{
				return _settingsService.Contains(Constants.SettingsKeys.FingerprintEnabled) ? _settingsService.GetValue<bool>(Constants.SettingsKeys.FingerprintEnabled, defaultValue: false) : false;
			}
		}
		private bool balancePreviewFlag
		{
			get
			{
				return _settingsService.Contains(Constants.SettingsKeys.BalancePreviewEnabled) ? _settingsService.GetValue<bool>(Constants.SettingsKeys.BalancePreviewEnabled, defaultValue: false) : false;
			}
		}

		/// <summary>
		/// Cached aggregate balance setting, loaded in Initialize and compared against in
		/// ToggleTotalDepositBalance so a repeated value is ignored.
		/// </summary>
		private bool cachedAggregateBalanceFlag;
		private bool showTotalBalanceFlagCache
		{
			get { return cachedAggregateBalanceFlag; }
			set { cachedAggregateBalanceFlag = value; }
		}

		private ObservableCollection<Table.RowViewModel> rows = new ObservableCollection<Table.RowViewModel>();
		#endregion

		#region Properties
		public ObservableCollection<Table.RowViewModel> Rows
		{
			get { return rows; }
			set { SetProperty(ref rows, value); }
		}
		/// <summary>
		/// A new command is built on each read; a selected row runs its OnSelected only when that
		/// callback is set and the row is enabled, so taps on disabled rows do nothing.
		/// </summary>
		public ICommand RowSelectedCommand => new MvxCommand<Table.RowViewModel>(z =>
			{
				if (z.OnSelected != null && z.Enabled)
				{
					z.OnSelected();
				}
			});

		#endregion

		#region Constructors & Init
		public AppLoginViewModel(Services.IPlatformInfoService platformInfoService,
		                         Services.IFingerprintService fingerprintService,
		                         Services.ISecureStorageService secureStorage,
		                         Services.ISettingsRepository settingsRepo,
		                         Services.IConfigurationRepository configRepo,
		                         Services.ISessionRepository sessionRepo,
		                         IMvxMessenger messenger,
		                         Services.API.Login.ILoginService loginService,
		                         Services.API.Settings.ISettingsService settingsService)
		{
			this.platformInfoService = platformInfoService;
			this.fingerprintService = fingerprintService;
			this.secureStorage = secureStorage;
			this.settingsRepo = settingsRepo;
			this.configRepo = configRepo;
			this.sessionRepo = sessionRepo;
			this.messenger = messenger;
			this.loginService = loginService;
			this.settingsService = settingsService;
			Title = Services.StringServices.LocalizedString ("Settings.navTitlel");

			// The token is kept so Dispose can unsubscribe, stopping the messenger from calling
			// OnPinUpdated on this view model after it is disposed.
			this.pinUpdatedToken = this.messenger.Subscribe<ConfirmNewPinViewModel.PinUpdatedMessage> (OnPinUpdated);
		}

		public override async Task Initialize()
		{
			await base.Initialize();

			// Aggregate Total Balance switch
			showTotalBalanceFlagCache = _settingsService.GetValue<bool> (Constants.SettingsKeys.AggregateBalanceEnabled, defaultValue: false);

			// Each row gets its starting state from the stored flags and a callback that routes
			// switch changes to the matching handler below.
			var totalBalanceRow = new ShowTotalDepositSwitchRowViewModel (updatedValue => ToggleTotalDepositBalance (updatedValue),
				showTotalBalanceFlagCache);

			// Balance preview switch
			var balancePreviewRow = new BalancePreviewSwitchRowViewModel (updatedValue => SwitchBalancePreview (updatedValue),
				balancePreviewFlag);

			// Pin Switch
			var pinSwitchRow = new PinSwitchRowViewModel (updatedValue => ChangePinSwitch (updatedValue),
				enablePinFlag);

			// FingerprintSwitch
			var fingerprintRow = new FingerprintSwitchRowViewModel (updatedValue => ChangeFingerprintSwitch (updatedValue),
				platformInfoService.FingerprintTechnologyName,
				enableFingerprintFlag);

			// UpdatePin
			var updatePinRow = new UpdatePin (() => GoToUpdatePin(),
				enablePinFlag);

			totalBalanceRow.On = showTotalBalanceFlagCache;
			TotalBalanceRow = totalBalanceRow;
			UpdatePinRow = updatePinRow;
			PinSwitchRow = pinSwitchRow;

			// Rows
			Rows.Add(totalBalanceRow);
			Rows.Add(balancePreviewRow);

			// Rows appear in the order added: total balance, balance preview, fingerprint only if
			// a biometric type is supported, PIN switch, then update PIN.
			if (fingerprintService.SupportedBiometricType != SelvaVan.Core.Services.BiometricType.None)
			{
				FingerprintRow = fingerprintRow;
				Rows.Add(FingerprintRow);
			}

			Rows.Add(PinSwitchRow);
			Rows.Add(UpdatePinRow);
		}

		public override void Dispose()
		{
			messenger.Unsubscribe<ConfirmNewPinViewModel.PinUpdatedMessage>(pinUpdatedToken);

			base.Dispose();
		}
		#endregion

		#region Actions
		/// <summary>
		///     Checks whether a biometric sensor is supported
		/// </summary>
		/// <returns><c>0</c> indicates supported type, <c>-1</c> indicates not supported</returns>
		private int BiometricTypeSupported()
		{
			// With BiometricType.None this returns -1, and ChangePinSwitch then leaves the
			// fingerprint switch untouched.
			if (fingerprintService.SupportedBiometricType == Services.BiometricType.None)
				return -1;
			return 0;
		}
		#endregion

		#region Notification
		private void ToggleTotalDepositBalance(bool updatedValue)
		{
			// A value equal to the cache returns early, so setting the switch to its current state
			// sends no request, analytics event or message.
			if (updatedValue == showTotalBalanceFlagCache)
				return;

			if (updatedValue)
				_analyticsService.SendEvent(Constants.AnalyticsKeys.SettingsContentGrouping,
				                                   Constants.AnalyticsKeys.ShowTotalDepositBalanceAction);

			// Posts the new value to the server, tying the loading state to TotalBalanceRow; the
			// cache and stored setting below are set without waiting for this call's result.
			Utilities.Load
				.Post (new Models.API.Settings.UpdateBalanceFlag.Request() { UpdateValue = updatedValue })
				.WithOptions (Utilities.Load.ProxyOptions.EnabledLoadableProperty (this.TotalBalanceRow))
				.Call<BooleanResponse> (settingsService.UpdateTotalDepositFlag);

			showTotalBalanceFlagCache = updatedValue;
			_settingsService.AddOrUpdateValue<bool> (Constants.SettingsKeys.AggregateBalanceEnabled, showTotalBalanceFlagCache);

			// Listeners for this message learn the new aggregate balance choice.
			messenger.Publish(new DisplayAggregateBalanceUpdatedMessage(this, updatedValue));
		}

		private void SwitchBalancePreview(bool updatedValue)
		{
			// Compared against the live stored flag, so an unchanged value writes nothing and
			// sends no event.
			if (updatedValue == balancePreviewFlag)
				return;

			_settingsService.AddOrUpdateValue<bool> (Constants.SettingsKeys.BalancePreviewEnabled, updatedValue);

			if (updatedValue == true)
			{
				_analyticsService.SendEvent(Constants.AnalyticsKeys.SettingsContentGrouping,
				                       Constants.AnalyticsKeys.EnableBalancePreviewAction);
			}
		}

		private async void ChangeFingerprintSwitch(bool updatedValue)
		{
			if (updatedValue == enableFingerprintFlag)
				return;

			var loginOptions = new LoginOptionParameters ()
			{
				CheckEnablePIN = true,
				CheckEnableFingerprint = true
			};

			// Fingerprint needs a PIN: with no PIN set, the switch is put back to off and the PIN
			// creation screen opens with fingerprint enabling also requested in its options.
			if (updatedValue && !enablePinFlag)
			{
				FingerprintRow.On = false;

				await BaseViewModel._navigationService.Navigate<CreateOrUpdatePinViewModel, LoginOptionParameters> (loginOptions);
			}
			else
			{
				// With a PIN already set, enabling goes through old PIN confirmation with true
				// passed, whereas GoToUpdatePin passes false.
				if (updatedValue)
				{
					var _bundle = new ConfirmOldPINParameters(true);

					await BaseViewModel._navigationService.Navigate<ConfirmOldPINViewModel, ConfirmOldPINParameters>(_bundle);
				}
				else
				{
					// Turning fingerprint off is local only: the stored flag is cleared and the
					// fingerprint elevation token removed from secure storage.
					_settingsService.AddOrUpdateValue<bool> (Constants.SettingsKeys.FingerprintEnabled, false);
					secureStorage.ClearFingerprintElevationToken();
				}
			}
		}

		private void OnPinUpdated(ConfirmNewPinViewModel.PinUpdatedMessage message)
		{
			// Reapplies the stored flags after a PIN screen finishes, replacing the off state that
			// the handlers set before navigating.
			PinSwitchRow.On = enablePinFlag;
			UpdatePinRow.Enabled = enablePinFlag;

			if (FingerprintRow != null) {
				
				FingerprintRow.On = enableFingerprintFlag;
			}
		}

		private async void ChangePinSwitch(bool updatedValue)
		{
			if (updatedValue == enablePinFlag)
				return;

			// The update-PIN row follows the requested state at once, before the outcome of
			// enabling or disabling is known.
			UpdatePinRow.Enabled = updatedValue;

			if (updatedValue)
			{
				// The switch stays off until the PIN flow saves a PIN and OnPinUpdated sets it
				// from the stored flag.
				PinSwitchRow.On = false;

				var loginOptions = new LoginOptionParameters ()
				{
					CheckEnablePIN = true,
					CheckEnableFingerprint = false
				};
				await BaseViewModel._navigationService.Navigate<CreateOrUpdatePinViewModel, LoginOptionParameters>(loginOptions);
				return;
			}

			// For turning off, the switch is held on and both the PIN and fingerprint switches are
			// disabled until the secure id request returns, so neither can be toggled mid-request.
			PinSwitchRow.On = true;
			PinSwitchRow.Enabled = false;

			if (FingerprintRow != null) {

				FingerprintRow.Enabled = false;
			}

			//disable pin & fingerprint while config request is being made
			var configResult = await Utilities.Load
				.Post (BaseAPIRequest.Empty)
				.WithOptions (Utilities.Load.ProxyOptions.EnabledLoadableProperty (this))
				.Call<BooleanResponse> (loginService.ClearSecureId);
			
			// Switches are re-enabled whatever the request result, including failure.
			PinSwitchRow.Enabled = true;

			if (FingerprintRow != null)
				FingerprintRow.Enabled = true;

			// PIN is turned off only when the call succeeds and Info is present and true; for
			// example, a null Info or a failed call leaves the PIN flag set and the switch on.
			if (configResult.IsSuccess && configResult.Value.Info != null && configResult.Value.Info.Value)
			{
				_settingsService.AddOrUpdateValue<bool> (Constants.SettingsKeys.PinEnabled, false);

				secureStorage.ClearPINElevationToken();

				// Clearing the PIN also turns the fingerprint switch off when a biometric type is
				// supported and the row exists; only the switch changes here, not the stored
				// fingerprint flag.
				if (BiometricTypeSupported () != -1)
				{
					if (FingerprintRow != null)
					{
						FingerprintRow.On = false;
					}
				}

				PinSwitchRow.On = false;
			}
		}

		/// <summary>
		/// Updating the PIN starts by confirming the old PIN, passing false rather than the true
		/// used when enabling fingerprint.
		/// </summary>
		private async void GoToUpdatePin()
		{
			var _bundle = new ConfirmOldPINParameters(false);
			await BaseViewModel._navigationService.Navigate<ConfirmOldPINViewModel, ConfirmOldPINParameters>(_bundle);
		}
		#endregion
	}
}
