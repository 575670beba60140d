/*
 * Shows the disclaimer for adding an external transfer account. Agreeing moves forward to bank
 * routing number entry, and cancelling moves back to account type selection. The text shown is the
 * TrxAchAccount entry of the disclaimers response.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
	using System.Threading.Tasks;


	[Analytics("Transfer - External Disclaimer", "Transfer")]
	public class ExternalTransferAccountDisclaimerViewModel : BaseDisclaimerViewModel, ICancellableViewModel
    {
        public override string HelpKey => "TrxAchAccountHelp";

        protected override async Task DoAgreeCommand()
        {
            await this.NavigateTo<BankRoutingNumberViewModel>(WorkflowViewModel.HintNext);
		}

        private async Task DoCancelAsync()
		{
            await this.NavigateTo<TypeOfAccountViewModel>(WorkflowViewModel.HintPrevious);
		}

		/// <summary>
		/// A new command wrapping DoCancelAsync is built each time this property is read.
		/// </summary>
		public AsyncUserCommand CancelUserCommand => new AsyncUserCommand(() =>  this.DoCancelAsync());
        protected override void SetDisclaimerText(SelvaVan.Core.Models.API.Configuration.Disclaimers.Response disclaimerResponse)
        {
            this.DisclaimerText = disclaimerResponse.TrxAchAccount;
        }
    }
}
