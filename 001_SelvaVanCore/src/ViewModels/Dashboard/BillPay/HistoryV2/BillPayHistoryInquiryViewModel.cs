/*
 * Collects a free-text inquiry about one bill payment and posts it to the bill-pay service.
 * Prepare stores the account and payment ids, and Initialize then builds the submit command. The
 * Value setter filters each edit and, when it accepts one, enables or disables that command and
 * rewrites the remaining-character hint. On submit, a request built from the stored ids and the
 * current text is posted. Success closes this screen and opens the success screen, and failure
 * shows an alert.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Inquiry;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using MvvmCross.Core.ViewModels;
using static SelvaVan.Core.ViewModels.Utils.TextFilterUtils;
using static SelvaVan.Core.Services.StringServices;
using static SelvaVan.Core.Utilities.Load;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2
{
    public class BillPayHistoryInquiryViewModel : LoadableViewModel, IScreenAnalytics, IFormViewModel, ICharacterLimitFieldEntryViewModel<string>, IMvxViewModel<InquireBillPayParameters>
    {        
        private readonly IBillPayService _billPayService;
        private readonly IAlertService _alertService;

        private string _accountId;
        private string _paymentId;
        private string _header;
        private string _subheader;
        private string _hint;
        private string _value;
        private AsyncUserCommand _completeUserCommand = AsyncUserCommand.Default;

        public override string HelpKey => "MakeAnInquiry";
        public string ScreenTitle => LocalizedString("BillPayInquiryTitle");
        public string SubmitInquiryButtonText => LocalizedString("BillPayHistoryInquirySubmit");
        public string TextEntryHint => LocalizedString("BillPayHistoryInquiryTextEntry");
        public string Body => LocalizedString("BillPayHistoryInquiryBody");

        private static readonly string Character = LocalizedString("Character");
        private static readonly string Characters = LocalizedString("Characters");

        public int CharacterLimit => 90;
        public string Header { get => _header; set => SetProperty(ref _header, value); }
        public string Subheader { get => _subheader; set => SetProperty(ref _subheader, value); }
        public string Hint { get => _hint; set => SetProperty(ref _hint, value); }      
        public string Value
        {
            get => _value;
            set
            {
                // A null value yields a null difference, which compares false, so only text longer
                // than the limit is stopped here: 91 characters gives 1 and is rejected, while 90
                // gives 0 and passes.
                if (value?.Length - CharacterLimit > 0)
                {
                    // The stored text is left unchanged, and the change notification makes bound
                    // views read the old value back, which undoes the edit on screen.
                    RaisePropertyChanged(() => Value);
                    return;
                }
                if (!HasValidCharacters(value, AllowedCharacters))
                {
                    RaisePropertyChanged(() => Value);
                    return;
                }
                SetProperty(ref _value, value);

                // Text made only of whitespace keeps submit disabled even though it is stored.
                CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(_value);
                // For example, 89 characters leaves 1, so the singular word is chosen, and 90
                // characters leaves 0, which uses the plural.
                var hintValue = CharacterLimit - _value.Length;
                Hint = $"{hintValue}{"BackSpace"}{(hintValue == 1 ? Character : Characters)}";
            }
        }

        public AsyncUserCommand CompleteUserCommand { get => _completeUserCommand; set => SetProperty(ref _completeUserCommand, value); }

        public BillPayHistoryInquiryViewModel(IBillPayService billPayService, IAlertService alertService)
        {
            _billPayService = billPayService;
            _alertService = alertService;

            Title = ScreenTitle;
        }

        /// <summary>
        /// The ids saved here are read later by SubmitRequestAsync, so this must run before the
        /// command is invoked.
        /// </summary>
        public void Prepare(InquireBillPayParameters parameter)
        {
            _paymentId = parameter.PaymentId;
            _accountId = parameter.AccountId;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // Until this line the command is AsyncUserCommand.Default, so Enabled changes made by
            // the Value setter before Initialize go to that default instance.
            CompleteUserCommand = new AsyncUserCommand(SubmitRequestAsync, LocalizedString("Submit"), false, false);
            TriggerScreenAnalytics();
        }

        public void TriggerScreenAnalytics() { }     

        private async Task SubmitRequestAsync()
        {
            var request = new Request
            {
                AccountId = _accountId,
                TransactionId = _paymentId,
                Comment = Value,
                InquiryType = InquiryType.BILLPAY
            };

            // IsLoading is cleared after the awaited call returns, so the loading state covers
            // only the network round trip.
            IsLoading = true;

            var result = await Post(request).WithOptions(ProxyOptions.EnabledLoadableProperty(this)).Call(_billPayService.Inquiry);

            IsLoading = false;

            if (result.IsSuccess)
            {
                var parameters = new SuccessParameters(LocalizedString("BillPayHistoryInquirySuccessTitle"), SuccessParameters.StandardDelay);

                await NavigateToSuccessAsync(parameters);
            }
            else
            {
                _alertService.Alert("Error", "Error Occurred");
            }
        }

        private async Task NavigateToSuccessAsync(SuccessParameters parameters)
        {
            // This screen is closed before the success screen is opened.
            await _navigationService.Close(this).ConfigureAwait(false);
            await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(parameters).ConfigureAwait(false);
        }
    }
}
