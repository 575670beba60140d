/*
 * Shows the bill-pay disclaimer before a payee is added. When the user agrees, it either enrolls
 * the user in bill pay or goes straight to the payee review screen. Prepare stores whether
 * enrollment is needed, and DoAgreeCommand reads that flag. After an enrollment call,
 * OnEnrollCompleted closes this screen on the main thread, then either alerts on a false response
 * or navigates to review and publishes a disclaimer-viewed message.
 */
namespace SelvaVan.Core.ViewModels {
    using SelvaVan.Core;
    using SelvaVan.Core.Models.API;
    using SelvaVan.Core.Models.API.Configuration.Disclaimers;
    using SelvaVan.Core.Services;
    using SelvaVan.Core.Services.API.BillPay;
    using SelvaVan.Core.Utilities;
    using SelvaVan.Core.ViewModels.Dashboard.BillPay;
    using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform.Core;
    using MvvmCross.Plugins.Messenger;
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    
    [Analytics("Bill Pay - Enroll Disclaimer", "Bill Pay")]
    public class AddPayeeDisclaimerViewModel : BaseDisclaimerViewModel,  
         IMvxViewModel<AddPayeeDisclaimerViewParameters> {
        
        private readonly IBillPayService _billPayService;
        private readonly IMvxMessenger _messenger;
        /// <summary>
        /// Set only in Prepare; if Prepare never runs it stays false, so agreeing skips enrollment.
        /// </summary>
        private bool _needsEnroll;
        
        public AddPayeeDisclaimerViewModel(IBillPayService billPayService, IMvxMessenger messenger) {
            this._billPayService = billPayService;
            this._messenger = messenger;
            this.AgreeUserCommand.Title = StringServices.LocalizedString("BillPay_AddPayeeDisclaimer_AgreeTitle");
        }
        
        public override string HelpKey {
            get {
                return "BillPay_AddPayeeDisclaimer";
            }
        }
        
        /// <summary>
        /// Must run before the agree command for the enrollment branch to be taken.
        /// </summary>
        public void Prepare(AddPayeeDisclaimerViewParameters parameter) {
            this._needsEnroll = parameter.NeedsEnroll;
        }
        
        protected override async Task DoAgreeCommand() {
            if (this._needsEnroll) {
                // The enroll call runs through the loader with options tied to this view model,
                // and the finished task goes to OnEnrollCompleted.
                await SelvaVan.Core.Utilities.Load.Get().WithOptions(new Load.ProxyOptions(true, this)).Call<BaseAPIRequest, BooleanResponse>(this._billPayService.Enroll, BaseAPIRequest.Empty).ContinueWith(this.OnEnrollCompleted);
            }
            else {
                // The disclaimer closes before review opens, so review takes its place.
                await BaseViewModel._navigationService.Close(this);
                await BaseViewModel._navigationService.Navigate<ReviewAddPayeeViewModel>();
            }
        }
        
        protected override void SetDisclaimerText(Response disclaimerResponse) {
            this.DisclaimerText = disclaimerResponse.BillPay;
        }
        
        private async Task OnEnrollCompleted(Task<Result<BooleanResponse>> enrollTask) {
            Result<BooleanResponse> result = await enrollTask;
            this.InvokeOnMainThread(async () =>
            {
                await BaseViewModel._navigationService.Close(this);
                // A failed call only closes the screen, with no alert and no navigation.
                if (!result.IsSuccess) {
                    return;
                }
                if (!result.Value.Response) {
                    // Server messages become one line each; messages "A" and "B" show as "A" and
                    // "B" on separate lines.
                    this.Alert(StringServices.LocalizedString("PhoenixMobile_MyInfo_BillPay_EnrollFailed_Title"), string.Join(Environment.NewLine, result.Value.Messages.Select(message => message.Message)));
                    return;
                }
                
                await BaseViewModel._navigationService.Navigate<ReviewAddPayeeViewModel>();
                // Published only after a call that succeeded with a true response, once review has
                // been opened.
                this._messenger.Publish(new BillPayLandingViewModel.BillPayeeDisclaimerViewedMessage(this));
            }
            );
        }
    }
}
