/*
 * Drives the transfer detail screen: Prepare takes the transfer from the navigation parameters and
 * sets the date title, then Initialize builds six labelled rows from that same stored transfer.
 * The rows are exposed as one bindable collection. InquiryCommand navigates to the inquiry screen
 * with the transfer Id and an account chosen by the transfer's direction. Resume calls the screen
 * analytics hook, whose body is empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryDetailViewModel : LoadableViewModel, IScreenAnalytics, IMvxViewModel<TransferHistoryDetailParameters>
    {
        /// <summary>
        /// Set by Prepare and read by Initialize and DoInquiryCommand; Prepare must supply a
        /// transfer before those run, since they read its members directly.
        /// </summary>
        TransferHistoryInfo _transferHistoryInfo;

        string _screenTitle;
        ObservableCollection<TransferHistoryDetailRowViewModel> _transferHistoryDetails;

        public override string HelpKey => Key.help_transactions_transfer_detail;

        public string ScreenTitle
        {
            get { return _screenTitle; }
            set { SetProperty(ref _screenTitle, value); }
        }

        public ObservableCollection<TransferHistoryDetailRowViewModel> TransferHistoryDetails
        {
            get { return _transferHistoryDetails; }
            set { SetProperty(ref _transferHistoryDetails, value); }
        }

        public string SubmitInquiry => StringServices.LocalizedString("submit_inquiry");

        /// <summary>
        /// A new command is built on every read of this property; the false argument disallows
        /// concurrent runs of that command instance, and no can-execute check is given.
        /// </summary>
        public MvxAsyncCommand InquiryCommand => new MvxAsyncCommand(DoInquiryCommand, null, false);

        // ---
        // MARK: - Navigation
        // ---
        public void Prepare(TransferHistoryDetailParameters transferHistoryDetailParameters)
        {
            _transferHistoryInfo = transferHistoryDetailParameters._transferHistoryInfo;
            // Title and ScreenTitle get the same process date text; a null transfer leaves both
            // null instead of throwing here.
            Title = ScreenTitle = _transferHistoryInfo?.ProcessDate.ToSimpleDateString();
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs after base initialization; the whole collection is replaced at once, so
            // SetProperty raises a single change notification for the view.
            TransferHistoryDetails = GetRowViewModels(_transferHistoryInfo);
        }


        // ---
        // MARK: - Screen Analytics
        // ---

        public override void Resume()
        {
            base.Resume();
            // Analytics fire on every resume, not only on the first display of the screen.
            TriggerScreenAnalytics();
        }

        public void TriggerScreenAnalytics()
        {
        }

        /// <summary>
        /// Called from the InquiryCommand
        /// </summary>
        /// <returns>Task.</returns>
        protected async Task DoInquiryCommand()
        {
            // The transfer Id identifies the transfer for the inquiry; the account is picked from
            // the direction by GetInquireAccount.
            InquireTransferParameters inquireTransferParameters =
                    new InquireTransferParameters(_transferHistoryInfo.Id, GetInquireAccount(_transferHistoryInfo));
            await _navigationService.Navigate<TransferHistoryInquiryViewModel, InquireTransferParameters>(inquireTransferParameters);
        }

        // Rows used in the transfer history detail screen
        private ObservableCollection<TransferHistoryDetailRowViewModel> GetRowViewModels(TransferHistoryInfo transfer)
        {
            // Rows are added in display order: process date, from account, to account,
            // confirmation, amount, status.
            var rowViewModels = new ObservableCollection<TransferHistoryDetailRowViewModel>();

            var processDateRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("process_date_row"), Value = transfer.ProcessDate.ToSimpleDateString() };
            rowViewModels.Add(processDateRow);

            var fromAccountRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("from_account_name"), Value = transfer.FromAccount };
            rowViewModels.Add(fromAccountRow);

            var toAccountRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("to_account_name"), Value = transfer.ToAccount };
            rowViewModels.Add(toAccountRow);

            // The confirmation row shows the transfer Id; an empty Id is shown as "-" by the row's
            // Value setter.
            var confirmationRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("confirmtaion"), Value = transfer.Id };
            rowViewModels.Add(confirmationRow);

            // N2 gives two decimals with group separators using the fixed Culture.USEnglish
            // culture instead of the current one, e.g. 1234.5 becomes "1,234.50" under US English
            // rules.
            var amountRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("amount"), Value = transfer.Amount.ToString("N2", Culture.USEnglish) };
            rowViewModels.Add(amountRow);

            var statusRow = new TransferHistoryDetailRowViewModel() { Name = StringServices.LocalizedString("status"), Value = transfer.HistoryStatus };
            rowViewModels.Add(statusRow);

            return rowViewModels;
        }

        /// <summary>
        /// Picks the To account for a transfer to an outside institution and the From account for one
        /// from it; any other direction yields an empty string, which is still passed on to the inquiry.
        /// </summary>
        private string GetInquireAccount(TransferHistoryInfo transferHistoyrInfo)
        {
            switch (transferHistoyrInfo.Direction)
            {
                case Direction.TOEXTERNALINSTITUTION:
                    return transferHistoyrInfo.ToAccount;
                case Direction.FROMEXTERNALINSTITUTION:
                    return transferHistoyrInfo.FromAccount;
                default:
                    return string.Empty;
            }
        }

    }
}
