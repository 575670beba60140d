/*
 * Collects a free-text comment about one transfer and posts it as a transfer inquiry. Prepare
 * stores the transfer and account identifiers from the navigation parameters, and SubmitForm later
 * copies them into the request. Each edit to Value is checked against the 90-character limit and
 * the allowed characters. An accepted edit toggles the submit command and refreshes the
 * remaining-characters hint. On a successful response the screen closes and a success screen
 * opens; otherwise an alert is shown.
 */
using Conditions;
using MvvmCross.Core.ViewModels;
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.Transfer.TransferInquiry;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Utils;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryInquiryViewModel
        : LoadableViewModel, IScreenAnalytics, IFormViewModel,
          ICharacterLimitFieldEntryViewModel<string>, IMvxViewModel<InquireTransferParameters>
    {
        /// <summary>
        /// Singular and plural labels for the hint, so exactly one remaining character reads in the
        /// singular form.
        /// </summary>
        private static readonly string characters = StringServices.LocalizedString("CharactersLabel");
        private static readonly string character = StringServices.LocalizedString("CharacterLabel");

        private readonly ITransferService _transferService;
        private readonly IAlertService _alertService;

        private string transferId;
        private string accountType;

        /// <summary>
        /// Starts as the default command; the constructor replaces it through the property, so
        /// SetProperty notifies the view of the submit command.
        /// </summary>
        private AsyncUserCommand _completeUserCommand = AsyncUserCommand.Default;

        public TransferHistoryInquiryViewModel(ITransferService transferService, IAlertService alertService)
        {
            _transferService = transferService;
            _alertService = alertService;
            CompleteUserCommand = new AsyncUserCommand(SubmitForm, StringServices.LocalizedString("ButtonSubmit"), false, false);
            Title = ScreenTitle;
        }

        /// <summary>
        /// MvvmCross calls this before Initialize. The account identifier is kept in accountType
        /// and later sent as AccountId.
        /// </summary>
        public void Prepare(InquireTransferParameters parameters)
        {
            transferId = parameters.TransferId;
            accountType = parameters.AccountId;
        }

        #region binding properties

        public override string HelpKey => HelpTopicKeys.TransferInquiry;
        public string ScreenTitle => StringServices.LocalizedString("TransferInquiryScreenTitle");
        public string SubmitInquiryText => StringServices.LocalizedString("ButtonSubmitInquiry");
        public string TextEntryHint => StringServices.LocalizedString("TransferInquiryCommentFieldEntryLabel");
        public string Body => StringServices.LocalizedString("TransferInquiryHeader");
        public int CharacterLimit => 90;

        public AsyncUserCommand CompleteUserCommand
        {
            get { return _completeUserCommand; }
            set { SetProperty(ref _completeUserCommand, value); }
        }

        private string hint;
        public string Hint
        {
            get { return hint; }
            set { SetProperty(ref hint, value); }
        }

        private string _value;
        public string Value
        {
            get { return _value; }
            set
            {
                // A null value passes this check, because the lifted subtraction yields null and
                // the comparison is false. For a 91-character value, 90 - 91 = -1, so the edit is
                // refused. Raising the change without storing makes the view re-read the previous
                // text.
                if (CharacterLimit - value?.Length < 0)
                {
                    RaisePropertyChanged(() => Value);
                    return;
                }

                // Text with disallowed characters is refused the same way, leaving the stored
                // value unchanged.
                if (!TextFilterUtils.HasValidCharacters(value, AllowedCharacters))
                {
                    RaisePropertyChanged(() => Value);
                    return;
                }

                SetProperty(ref _value, value);
                // Submitting is possible only while the comment has at least one non-whitespace
                // character.
                CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(_value);
                // Example: 89 characters give 90 - 89 = 1, so the hint uses the singular label; a
                // null value counts as zero and gives 90.
                var charactersLeft = CharacterLimit - (_value != null ? _value.Length : 0);
                Hint = $"{charactersLeft} " + (charactersLeft == 1 ? character : characters);
            }
        }

        private string header;
        public string Header
        {
            get { return header; }
            set { SetProperty(ref header, value); }
        }

        private string subheader;
        public string Subheader
        {
            get { return subheader; }
            set { SetProperty(ref subheader, value); }
        }

        #endregion

        public override async Task Initialize()
        {
            await base.Initialize();
            // Analytics fire on first initialization and again on each resume.
            TriggerScreenAnalytics();
        }

        public override void Resume()
        {
            base.Resume();
            TriggerScreenAnalytics();
        }

        public void TriggerScreenAnalytics()
        {
        }

        private async Task SubmitForm()
        {
            var request = new Request
            {
                AccountId = accountType,
                TransactionId = transferId,
                Comment = Value,
                InquiryType = SelvaVan.Core.Models.InquiryType.TRANSFER.ToString()
            };

            // The view model is handed to the load options together with the request, and the
            // awaited result is checked for success below.
            var result = await Load.Post(request)
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_transferService.Inquiry);

            if (result.IsSuccess)
            {
                var parameters = new SuccessParameters(StringServices.LocalizedString("TransferInquirySentSuccessMessage"));
                await HandleSuccessfulSubmit(parameters);
            }
            else
            {
                _alertService.Alert("", "Error");
            }

        }

        private async Task HandleSuccessfulSubmit(SuccessParameters parameters)
        {
            // The inquiry screen is closed before the success screen is opened.
            // ConfigureAwait(false) lets the continuation run off the original context.
            await _navigationService.Close(this).ConfigureAwait(false);
            await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(parameters).ConfigureAwait(false);
        }
    }
}
