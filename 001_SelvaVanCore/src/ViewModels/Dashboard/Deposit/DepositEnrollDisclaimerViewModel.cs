/*
 * Shows the mobile deposit enrollment disclaimer and, on agreement, posts an enrollment request,
 * announces a successful enrollment over the messenger, then closes itself. The two overrides
 * supply the disclaimer text and the agree behaviour for the base disclaimer view model.
 */
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Configuration.Disclaimers;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Services.API.SecureMessages;
using static SelvaVan.Core.Utilities.Load;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    [Analytics("Mobile Deposit - Enrollment Disclaimer","Deposit")]
    public class DepositEnrollDisclaimerViewModel : BaseDisclaimerViewModel
    {
        #region Fields

        private readonly IDepositService _depositSerivce;
        private readonly IMvxMessenger _messengerService;

        #endregion Fields

        #region Properties
        public override string HelpKey { get { return "help_mobile_deposit_enroll_captures"; } }
        #endregion Properties

        #region Constructors

        public DepositEnrollDisclaimerViewModel(IDepositService depositSerivce, IMvxMessenger service)
        {
            _depositSerivce = depositSerivce;
            _messengerService = service;
        }

        #endregion Constructors

        #region Methods
        protected override async Task DoAgreeCommand()
        {
            var result = await Post(BaseAPIRequest.Empty)
                    .WithOptions(ProxyOptions.EnabledLoadableProperty(this))
                    .Call<BooleanResponse>(_depositSerivce.Enroll);

            // Subscribers are notified only when the call succeeded and the server answered true;
            // a failed call or a false response sends no message.
            if (result.IsSuccess)
            {
                if (result.Value.Response)
                {
                    _messengerService.Publish(new DepositLandingViewModel.UserEnrolledMessage(this));
                }
            }

            // The close runs whatever the enrollment outcome, so the screen also closes after a
            // failed or declined enrollment.
            await _navigationService.Close(this);
        }

        protected override void SetDisclaimerText(Response disclaimerResponse)
        {
            // Only the enrollment-specific text is taken from the disclaimer response.
            DisclaimerText = disclaimerResponse.RdcEnrollment;
        }
        #endregion Methods
    }
}
