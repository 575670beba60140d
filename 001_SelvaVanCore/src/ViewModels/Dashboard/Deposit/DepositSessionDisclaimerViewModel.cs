/*
 * Shows the mobile deposit disclaimer, taking its text from the RdcTrx field of a disclaimer
 * configuration response; agreeing marks the disclosure as accepted on the shared session
 * repository, then navigates forward to the deposit amount step.
 */
using SelvaVan.Core.Models.API.Configuration.Disclaimers;
using SelvaVan.Core.Services;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    [Analytics("Mobile Deposit - Disclaimer", "Deposit")]
    public class DepositSessionDisclaimerViewModel : BaseDisclaimerViewModel
    {
        private readonly ISessionRepository _sessionRepository;

        public override string HelpKey => "rdc_sessionDisclaimers_message";

        public DepositSessionDisclaimerViewModel(ISessionRepository sessionRepo)
        {
            _sessionRepository = sessionRepo;
        }

        protected override async Task DoAgreeCommand()
        {
            // The flag is set before navigating, so it is already stored when the amount step
            // opens.
            _sessionRepository.AcceptedDepositDisclosure = true;
            await NavigateTo<DepositAmountViewModel>(WorkflowViewModel.HintNext);
        }

        protected override void SetDisclaimerText(Response disclaimerResponse)
        {
            DisclaimerText = disclaimerResponse.RdcTrx;
        }
    }
}
