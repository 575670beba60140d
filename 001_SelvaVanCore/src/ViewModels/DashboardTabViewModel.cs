/*
 * Dashboard tab view model offering a sign-off command. Building it resets the timeout service's
 * IsSigningOff flag. The command, labelled with the localized "SignOff" string, opens the sign-off
 * dialog.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels
{
	public class DashboardTabViewModel : LoadableViewModel
	{
		AsyncUserCommand _signOffUserCommand;

		public AsyncUserCommand SignOffUserCommand
		{
			get => this._signOffUserCommand;
			set => SetProperty(ref this._signOffUserCommand, value);
		}

		public DashboardTabViewModel()
		{
			Mvx.Resolve<TimeoutListenerService>().IsSigningOff = false;
			SignOffUserCommand = new AsyncUserCommand(SignOff, "SignOff".LocalizedString()); 
		}

		async Task SignOff() => await _navigationService.Navigate<SignOffDialogViewModel>();
	}
}
