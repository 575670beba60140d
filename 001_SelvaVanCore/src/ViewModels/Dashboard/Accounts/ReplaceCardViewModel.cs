/*
 * A dashboard account action that, when enabled and selected, opens the replace-card review screen
 * for the account ID given at construction. When it is disabled, selecting it does nothing.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class ReplaceCardViewModel : ActionableAccountInfoViewModel
	{
		private string accountId;

		public ReplaceCardViewModel (string accountID, bool enabled = true)
		{
			Name = StringServices.LocalizedString ("CARD_REPLACE");
			Enabled = enabled;
			accountId = accountID;
			Image = Image.ReplaceCard;
		}

		protected override async Task DoSelectedCommand ()
		{
			// Unlike ActivateCardViewModel, a disabled instance shows no dialog.
			if (Enabled)
				await _navigationService.Navigate<ReviewReplaceCardViewModel, ReviewReplaceCardParameter> (new ReviewReplaceCardParameter (accountId));
		}
	}
}
