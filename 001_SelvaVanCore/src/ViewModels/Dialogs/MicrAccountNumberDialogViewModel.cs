/*
 * Shows an account number in a dialog with a localized title, button and subheader. Prepare stores
 * the number that is passed in. Initialize then builds Description by appending that number to the
 * subheader, so the number appears only if Prepare ran first. The action button closes this dialog
 * through the navigation service before running the base action.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class MicrAccountNumberDialogViewModel : DialogViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<MicrAccountNumberDialogParameters>
    {
        private string _micrAccountNumber;
        public string MicrAccountNumber
        {
            get { return _micrAccountNumber; }
            set { SetProperty(ref _micrAccountNumber, value, "MicrAccountNumber"); }
        }

        private string _subheader;
        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value, "Subheader"); }
        }

        public MicrAccountNumberDialogViewModel()
        {
            AlertTitle = StringServices.LocalizedString("AccountMicr_CopyNumberDialog_AlertTitle");
            ActionCommand.Title = StringServices.LocalizedString("AccountMicr_CopyNumberDialog_ActionButton");
            Subheader = StringServices.LocalizedString("AccountMicr_CopyNumberDialog_Subheader");
        }

        public void Prepare(MicrAccountNumberDialogParameters parameter)
        {
            MicrAccountNumber = parameter.AccountNumber;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // No separator is inserted, so a subheader of "Number: " and "123" give "Number: 123";
            // a null number leaves only the subheader.
            Description = Subheader + MicrAccountNumber;
        }

        public override async Task DoAction()
        {
            await _navigationService.Close(this);

            await base.DoAction();
        }
    }
}
