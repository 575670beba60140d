/*
 * A dashboard account action that starts card activation. When it is enabled, selecting it reads
 * the session's current access level and navigates to either a card-number step or a
 * security-question step. When it is disabled, selecting it opens a feature-unavailable dialog
 * that shows FeatureUnavailableMessage.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class ActivateCardViewModel : ActionableAccountInfoViewModel
	{
		private string featureUnavailableMessage;

		public string FeatureUnavailableMessage
		{
			get
			{
				return featureUnavailableMessage;
			}

			set
			{
				// SetProperty raises change notification. The value is only read when a disabled
				// action is selected.
				SetProperty(ref featureUnavailableMessage, value, nameof(FeatureUnavailableMessage));
			}
		}

		public ActivateCardViewModel (bool enabled = true)
		{
			Name = StringServices.LocalizedString ("CARD_ACTIVATE");
			Enabled = enabled;
            Image = Image.ActivateCard;
		}

		protected async override Task DoSelectedCommand ()
		{
			if (Enabled)
			{
				// Access level One goes to card-number entry. Every other level goes to security
				// questions.
				if (Mvx.Resolve<ISessionRepository>().CurrentAccessLevel == AccessLevel.One)
				{
					await _navigationService.Navigate<ActivateCardNumberViewModel> ();
				}
				else
				{
					await _navigationService.Navigate<ActivateSecurityQuestionViewModel> ();
				}
			}
			else
			{
				// The first dialog argument is null, so only the message is supplied.
				FeatureNotAvailableDialogParameters parameters = new FeatureNotAvailableDialogParameters (null, this.FeatureUnavailableMessage);
				await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters> (parameters);
			}
		}
	}
}
