/*
 * Drives a sign-off confirmation dialog. Confirming signs the user out, closes the dialog and
 * replaces the navigation stack with the login screen. Choosing Stay only dismisses the dialog.
 * Both paths raise IsDismissing first and send an analytics event. A small holder carrying a
 * message string sits alongside.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.Utilities;
namespace SelvaVan.Core.ViewModels.Dialogs
{
	public class SignOffDialogViewModel : DialogViewModel, ILoadableViewModel
	{
		private bool _isLoading;
		private bool _isDismissing;

		public bool IsLoading
		{
			get { return _isLoading; }
			set { SetProperty(ref _isLoading, value, nameof(IsLoading)); }
		}

		public bool IsDismissing {
			get { return _isDismissing; }
			set { SetProperty (ref _isDismissing, value, nameof (IsDismissing)); }
		}

		#region Messages
		public sealed class SignOffMessage : MvxMessage
		{
			public SignOffMessage(object sender) : base(sender) {}
		}
		#endregion

		//Services
		private readonly ILogoutService _logoutService;
		protected readonly IMvxMessenger _messengerService;

		public SignOffDialogViewModel(ILogoutService logoutService)
		{
			_messengerService = Mvx.Resolve<IMvxMessenger>();
			// The confirm button runs DoSignOff asynchronously, and its title and the dialog texts
			// come from localized string keys.
			this.ActionCommand = new AsyncUserCommand(DoSignOff);
			this.ActionCommand.Title = StringServices.LocalizedString ("Titles.SignOff");
			this.AlertTitle = StringServices.LocalizedString ("Titles.SignOffMessage");
			this._logoutService = logoutService;
			this.DismissCommand.Title = StringServices.LocalizedString ("Titles.Stay");
			this.AlertImage = Image.Signout;
			this.Description = StringServices.LocalizedString ("Descriptions.Signout");
		}

		public async Task DoSignOff()
		{
			// Raised before any await, so bound views can react while logout and closing are still
			// pending.
			IsDismissing = true;
			_analyticsService.SendEvent("SignedOut", "UserAction", "UserAction");
			await _logoutService.SignOff();
			await _navigationService.Close(this);
			// Set on the shared timeout listener after the dialog has closed and before the login
			// screen is shown; the Stay path never sets it.
			Mvx.Resolve<TimeoutListenerService>().IsSigningOff = true;
			// Replace clears the signed-in screens so Back cannot return to them.
			await _navigationService.Navigate<LoginViewModel>(new Presentation { NavigationStack = Presentation.NavigationStackValue.Replace });
		}

		public override async Task DismissViewModel()
		{
			// Stay path: the analytics event is sent only after the base dismissal has completed.
			IsDismissing = true;
			await base.DismissViewModel ();
			_analyticsService.SendEvent("Dashboard Home", "UserAction", "Stay");
		}
	}

	public class SystemMaintenanceDialogParameters
	{
		public string Message;

		public SystemMaintenanceDialogParameters(string message) {
			Message = message;
		}
	}
}
