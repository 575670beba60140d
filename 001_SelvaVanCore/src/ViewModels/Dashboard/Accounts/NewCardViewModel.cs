/*
 * Represents the add-card row in the accounts dashboard. It shows a localized title and the
 * add-card image, and, when selected while enabled, opens the new-card review screen for the
 * account id it was given.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    using System;
    using System.Threading.Tasks;
    using MvvmCross.Core.ViewModels;
    using Services;
    using ViewModels.Dashboard.More.Settings.CardManagement.NewCard;

    public class NewCardViewModel : ActionableAccountInfoViewModel
    {
        private readonly string _accountId;

        public NewCardViewModel(string accountID, bool enabled = true)
        {
            Name = StringServices.LocalizedString("AddCardTitle");

            Enabled = enabled;
            _accountId = accountID;
            Image = Image.AddCard;
        }

        protected override async Task DoSelectedCommand()
        {
            // A disabled row ignores selection, so nothing is navigated to.
            if (!Enabled)
            {
                return;
            }

            var param = new ReviewNewCardParameter(_accountId);
            await _navigationService.Navigate<ReviewNewCardViewModel, ReviewNewCardParameter>(param);
        }
    }
}
