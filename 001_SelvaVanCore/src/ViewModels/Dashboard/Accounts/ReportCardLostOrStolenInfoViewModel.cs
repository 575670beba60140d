/*
 * Represents the card-problem row of an account's details, showing a localized label and a mail
 * icon; selecting it while enabled opens the lost-or-stolen card review for the stored account.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class ReportCardLostOrStolenInfoViewModel : ActionableAccountInfoViewModel
    {
        private string _accountID;

        public ReportCardLostOrStolenInfoViewModel(string accountID, bool enabled = true)
        {
            this.Name = StringServices.LocalizedString("Lbl_CardProblem");
            this.Enabled = enabled;
            this.Image = AldevoImage.MailIcon;
            _accountID = accountID;
        }

        protected override async Task DoSelectedCommand()
        {
            // Selection on a disabled row returns without navigating.
            if (this.Enabled == false)
                return;

            // The first argument is left null, so the review receives only the account ID given at
            // construction.
            var parameters = new ReviewLostStolenParameter(null, _accountID);
            await _navigationService.Navigate<ReviewLostStolenCardViewModel, ReviewLostStolenParameter>(parameters);
        }
    }
}
