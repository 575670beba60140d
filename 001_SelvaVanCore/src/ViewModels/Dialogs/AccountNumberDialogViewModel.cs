/*
 * Shows a member's account number in a dialog. The constructor sets the localized title, subheader
 * and button label. Prepare then takes the number from the navigation parameters, and Initialize
 * joins the subheader and the number into Description, so Prepare has to run before Initialize.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class AccountNumberDialogViewModel : DialogViewModel, IMvxViewModel<AccountNumberDialogParameters>
    {
        private string _accountNumber;
        public string MembershipNumber {
            get { return _accountNumber; }
            set {
                SetProperty(ref _accountNumber, value);
            }
        }
        private string _subheader;
        public string Subheader
        {
            get { return _subheader; }
            set
            {
                SetProperty(ref _subheader, value);
            }
        }
        public AccountNumberDialogViewModel()
        {
            AlertTitle = StringServices.LocalizedString(StringConstants.Member_Account_Number);
            Subheader = StringServices.LocalizedString(StringConstants.Your_Membership_Number_);
		    ActionCommand.Title = StringServices.LocalizedString(StringConstants.Got_it__exclaimation);
        }

        public void Prepare(AccountNumberDialogParameters parameter)
        {
			MembershipNumber = parameter.AccountNumber;
        }

        public async override Task Initialize()
        {
            await base.Initialize();
			// The two strings are joined with no separator. If MembershipNumber is still null, C#
			// joins it as an empty string, so Description is just the subheader.
			Description = Subheader + MembershipNumber;
        }

        public async override Task DoAction()
		{
			// The dialog is closed before the base action runs.
			await _navigationService.Close(this);
			await base.DoAction();
		}
    }
}
