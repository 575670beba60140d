/*
 * Settings screen view model whose two async commands each navigate to another screen: one opens
 * the profile view model, the other opens the settings list. Its title comes from a localized
 * string resolved once for the type.
 */
using System;
using System.Threading.Tasks;

using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dialogs;

using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings
{
	public class SettingsViewModel : LoadableViewModel
	{
		/// <summary>
		/// Being static, this is looked up once per type rather than per instance.
		/// </summary>
		public static readonly string Title = StringServices.LocalizedString("SYSTEM_SETTINGS", Array.Empty<object>());

		public override string HelpKey { get { return "HELP_KEY"; } }

		public IMvxAsyncCommand ShowSettingsListCommand
		{
			get;
			private set;
		}

		public IMvxAsyncCommand ShowSettingsDefaultCommand
		{
			get;
			private set;
		}

		public SettingsViewModel()
		{
			// The "base." qualifier is needed because this static field hides the inherited Title.
			base.Title = SettingsViewModel.Title;

			// Both commands await navigation, so the command stays busy until the navigation call
			// completes.
			ShowSettingsDefaultCommand = new MvxAsyncCommand(() => ShowSettingsDefaultViewController());

			ShowSettingsListCommand = new MvxAsyncCommand(() => ShowSettingsListViewController());
		}

		async Task ShowSettingsDefaultViewController()
		{
			await _navigationService.Navigate<ProfileViewModel>();
		}

		async Task ShowSettingsListViewController()
		{
			await _navigationService.Navigate<SettingsListViewModel>();
		}
	}
}
