/*
 * Shows one account transaction and the actions offered on it. Prepare takes the navigation
 * parameters and formats the description, the US-English currency amount and a labelled date.
 * Initialize then starts a phone-number lookup, builds the report-fraud and inquire commands and,
 * only when the transaction has a check number, loads its check image into a shared cache.
 * Initialize and Dispose read the transaction stored by Prepare, so Prepare must run first. The
 * fraud command awaits the lookup started in Initialize, and Dispose removes the transaction's
 * sequence number from the cache.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.CheckImage;
using SelvaVan.Core.Models.API.Configuration.PhoneNumber;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class TransactionDetailViewModel : LoadableViewModel,
        IMvxViewModel<TransactionDetailParameters>
    {
        /// <summary>
        /// Started in Initialize without being awaited, so the lookup runs while the view is shown,
        /// and InquireFraudCommand awaits it only when the user acts.
        /// </summary>
        Task<Result<Models.API.Configuration.PhoneNumber.Response>> _getPhoneNumberTask;
        BaseAccountInfo _baseAccountInfo;
        TransactionInfo _transactionInfo;
        /// <summary>
        /// Both flags come from the navigation parameters: _isClosed disables the two inquiry
        /// commands and _isCreditCard chooses which phone number is dialled.
        /// </summary>
        bool _isCreditCard, _isClosed;

        #region Services
        readonly IConfigurationService _configurationService;
        readonly IAccountService _accountService;
        readonly ICheckImageCache _checkImageCache;
        #endregion

        public TransactionDetailViewModel(IConfigurationService configurationService, IAccountService accountService, ICheckImageCache checkImageCache)
        {
            _configurationService = configurationService;
            _accountService = accountService;
            _checkImageCache = checkImageCache;
        }

        #region Public Properties
        string _description;
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public override string HelpKey => "TRANSACTION_DETAIL";

        string _transactionAmount;
        public string TransactionAmount
        {
            get => _transactionAmount;
            set => SetProperty(ref _transactionAmount, value);
        }

        string _transactionDate;
        public string TransactionDate
        {
            get => _transactionDate;
            set => SetProperty(ref _transactionDate, value);
        }

        string _checkImage;
        public string CheckImage
        {
            get => _checkImage;
            set => SetProperty(ref _checkImage, value);
        }

        AsyncUserCommand _checkImageUserCommand;
        public AsyncUserCommand CheckImageUserCommand
        {
            get => _checkImageUserCommand;
            set => SetProperty(ref _checkImageUserCommand, value);
        }

        AsyncUserCommand _reportFraudUserCommand;
        public AsyncUserCommand ReportFraudUserCommand
        {
            get => _reportFraudUserCommand;
            set => SetProperty(ref _reportFraudUserCommand, value);
        }

        AsyncUserCommand _inquireUserCommand;
        public AsyncUserCommand InquireUserCommand
        {
            get => _inquireUserCommand;
            set => SetProperty(ref _inquireUserCommand, value);
        }
        #endregion

        #region Navigation
        public void Prepare(TransactionDetailParameters parameter)
        {
            _transactionInfo = parameter.Transaction;
            Description = parameter.Transaction.Description;
            TransactionAmount = parameter.Transaction.TransactionAmount.ToString("C", Culture.USEnglish);
            // A transaction date equal to DateTime.MinValue counts as missing and gives an empty
            // string rather than a labelled minimum date.
            TransactionDate = (parameter.Transaction.TransactionDate != DateTime.MinValue)
                ? StringServices.LocalizedString("TransactionDetailView_TransactionDateLabel") + parameter.Transaction.TransactionDate.ToString("d")
                : string.Empty;

            // Only a non-pending transaction with no transaction date falls back to its expiration
            // date. A pending transaction with no date leaves TransactionDate empty.
            if (string.IsNullOrEmpty(TransactionDate) && !parameter.Transaction.Pending)
            {
                TransactionDate = (parameter.Transaction.ExpirationDate != DateTime.MinValue)
                    ? StringServices.LocalizedString("TransactionDetailView_ExpirationDateLabel") + parameter.Transaction.ExpirationDate.ToString("d")
                    : string.Empty;
            }

            _baseAccountInfo = parameter.Info;
            _isClosed = parameter.IsClosed;
            _isCreditCard = parameter.IsCreditCard;
        }
        #endregion

        #region Public Methods
        public override async Task Initialize()
        {
            await base.Initialize();
            TriggerAnalyticsScreen();

            _getPhoneNumberTask = Load.Get().Call(_configurationService.GetPhoneNumber);

            // The flag passed to each command is true only when the transaction is neither pending
            // nor on a closed account. For example, a posted transaction on an open account gets
            // both commands with the flag true.
            ReportFraudUserCommand = new AsyncUserCommand(InquireFraudCommand, StringServices.LocalizedString("TransactionDetailView_ReportFraudCommandName"),
                (_transactionInfo.Pending || _isClosed) ? false : true);
            InquireUserCommand = new AsyncUserCommand(InquireCommand, StringServices.LocalizedString("TransactionDetailView_InquireCommandName"),
                (_transactionInfo.Pending || _isClosed) ? false : true);

            // With no check number, no image request is made and CheckImageUserCommand stays null.
            if (string.IsNullOrEmpty(_transactionInfo.CheckNumber))
                return;

            // The request is keyed by the account Id and the transaction sequence number, the same
            // number later used as the cache key.
            var result = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                         .Call(_accountService.CheckImage, _baseAccountInfo.Id, _transactionInfo.TransactionSequenceNum);

            // On failure nothing is registered in the cache and no check-image command is created.
            if (result.IsSuccess)
            {
                // Only the front image is kept; if none matches, CheckImage is null but is still
                // registered in the cache and the command is still created.
                CheckImage = result.Value.CheckImages.FirstOrDefault(image => image.ImageSide == ImageSide.Front)?.Image;
                _checkImageCache.Register(_transactionInfo.TransactionSequenceNum, CheckImage, null);
                CheckImageUserCommand = new AsyncUserCommand(DoCheckImageCommand, null);
            }
        }

        public override void Resume()
        {
            base.Resume();
            TriggerAnalyticsScreen();
        }

        /// <summary>
        /// Sends nothing until Prepare has stored the account info. For account Id "123" the screen
        /// name is "123/Transaction".
        /// </summary>
        public void TriggerAnalyticsScreen()
        {
            if (_baseAccountInfo != null)
            {
                _analyticsService.SendScreenName($"{ _baseAccountInfo .Id }/Transaction", _baseAccountInfo .Id);
            }
        }
        #endregion

        #region Commands
        public Task DoCheckImageCommand()
        {
            // Always asks for the front side, which is the only side Initialize registers in the
            // cache.
            var checkImageParameters = new CheckImageParameters(_transactionInfo.TransactionSequenceNum, CheckSide.Front);
            return _navigationService.Navigate<CheckImageViewModel, CheckImageParameters>(checkImageParameters);
        }

        async Task InquireFraudCommand()
        {
            // The loading state covers only the wait for the phone lookup, which may already be
            // complete, not the dialog navigation.
            IsLoading = true;
            var settings = await _getPhoneNumberTask;
            IsLoading = false;

            // A failed lookup ends the command quietly without opening any dialog.
            if (!settings.IsSuccess)
                return;

            // Credit card transactions dial the Visa number and everything else dials the Fraud
            // number. The result's Value is read only after IsSuccess is confirmed.
            var parameters = new CallDialogParameters(_isCreditCard ? settings.Value.Visa : settings.Value.Fraud);
            await _navigationService.Navigate<ReportFraudDialogViewModel, CallDialogParameters>(parameters);

            // The analytics event is sent only after the dialog navigation task completes.
            if (_baseAccountInfo != null)
            {
                _analyticsService.SendScreenName("Dialogs/ReportFraud", _baseAccountInfo.AccountTypeDescription);
            }
        }

        Task InquireCommand()
        {
            var suppliedValue = _transactionInfo.TransactionSequenceNum;
            // A null sequence number is replaced with an empty string before it is passed to the
            // inquiry screen.
            suppliedValue = suppliedValue == null ? "" : suppliedValue; 
            var parameters = new InquireTransactionParameters(suppliedValue, _baseAccountInfo);
            return _navigationService.Navigate<InquireTransactionViewModel, InquireTransactionParameters>(parameters);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Unregisters by sequence number whether or not Initialize registered an image for this
        /// transaction.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            _checkImageCache.Unregister(_transactionInfo.TransactionSequenceNum);
        }
        #endregion
    }
}
