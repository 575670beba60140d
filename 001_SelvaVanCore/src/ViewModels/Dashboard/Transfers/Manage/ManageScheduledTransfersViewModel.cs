/*
 * Fetches pending transfers from the transfer service, sorts them into a one-time section and a
 * recurring section of name/value rows, and exposes the sections for binding. Selecting a row runs
 * that row's action, which navigates to the review screen with the row's transfer. Publishing a
 * ReloadMessage on the messenger reruns the whole load, and Dispose removes that subscription. A
 * converter turns the section list into a flag, and a small parameter class carries the chosen
 * transfer to the review screen.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using static SelvaVan.Core.Services.StringServices;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage
{
    [Analytics("Transfer - Scheduled Transfers", "Transfer")]
    public class ManageScheduledTransfersViewModel : LoadableViewModel
    {
        /// <summary>
        /// Any publisher of this message makes every subscribed instance reload; the sender is only
        /// handed to the base message.
        /// </summary>
        public class ReloadMessage : MvxMessage
        {
            public ReloadMessage(object sender) : base(sender)
            {

            }
        }

        /// <summary>
        /// Kept from the Subscribe call so that Dispose can cancel the same subscription.
        /// </summary>
        protected MvxSubscriptionToken _reloadMessageToken;

        readonly ITransferService _transferService;
        readonly IMvxMessenger _messenger;

        public override string HelpKey
        {
            get { return Constants.Help.Transfer.ScheduledTransfers; }
        }

        public string NoTransfersTitle
        {
            get { return LocalizedString("id_pending_transfers_none_title"); }
        }

        public string NoTransfersSubtitle
        {
            get { return LocalizedString("id_pending_transfers_none_label"); }
        }

        public ManageScheduledTransfersViewModel(ITransferService transferService, IMvxMessenger messenger)
        {
            _transferService = transferService;
            _messenger = messenger;

            Title = LocalizedString("id_manage_title");
            // The handler ignores the message's contents and starts Initialize on a thread-pool
            // task, so a reload repeats the full fetch and rebuild away from the publishing
            // thread.
            _reloadMessageToken = messenger.Subscribe<ReloadMessage>(x => Task.Run(Initialize));
        }

        ObservableCollection<SectionViewModel<NameValueRowViewModel>> pendingTransfers;

        public ObservableCollection<SectionViewModel<NameValueRowViewModel>> PendingTransfers
        {
            get { return pendingTransfers; }
            set { SetProperty(ref pendingTransfers, value); }
        }

        public ICommand SelectionChangedCommand
        {
            get
            {
                // A new command is built each time the property is read; it runs whatever
                // OnSelected action Initialize assigned to the selected row.
                return new MvxCommand<NameValueRowViewModel>(x => x.OnSelected());
            }
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            // The service call goes through the Load helper with options tied to this view model;
            // the result reports IsError and, on success, Value.
            var result =
            await Load.Get()
            .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
            .Call(_transferService.GetPendingTransfers);

            // On an error nothing is assigned, so any sections from an earlier load stay in place.
            if (!result.IsError)
            {
                var rows = result.Value.PendingTransfers;

                var currentTransfers = new ObservableCollection<NameValueRowViewModel>();
                var scheduledTransfers = new ObservableCollection<NameValueRowViewModel>();

                foreach (var transfer in rows)
                {                   
                    // A weak reference to this view model is created for each transfer and read
                    // inside that row's action.
                    var weakSelf = new WeakReference<ManageScheduledTransfersViewModel>(this);

                    // One-time transfers go to the current section and show their scheduled date;
                    // recurring transfers go to the scheduled section and show their frequency.
                    // For example, an amount of 25 is formatted as "$25.00" by the US English
                    // currency format.
                    if (!transfer.IsRecurringTransfer)
                    {
                        var displayText = LocalizedString("id_transfer_recurring_row_name", transfer.SourceDescription, transfer.DestinationDescription);
                        var detailsText = LocalizedString("id_transfer_recurring_row_one_time", transfer.Amount.ToString("c", Culture.USEnglish), transfer.ScheduledDate.ToString("MM/dd/yy"));
                        var row = new NameValueRowViewModel(displayText, detailsText);

                        // The delegate captures the loop variable, and a foreach gives each
                        // iteration its own copy, so each row navigates with its own transfer.
                        Action action = delegate
                        {
                            weakSelf.Get();
                            var parameters = new ReviewScheduledTransferParameters(transfer);
                            _navigationService.Navigate<ReviewScheduledTransferViewModel, ReviewScheduledTransferParameters>(parameters);
                        };

                        row.OnSelected = action;

                        currentTransfers.Add(row);
                    }
                    else
                    {
                        var displayText = LocalizedString("id_transfer_recurring_row_name", transfer.SourceDescription, transfer.DestinationDescription);
                        // The frequency value is passed to the localized text without further
                        // formatting.
                        var detailsText = LocalizedString("id_transfer_recurring_row", transfer.Amount.ToString("c", Culture.USEnglish), transfer.Frequency);
                        var row = new NameValueRowViewModel(displayText, detailsText);

                        Action action = delegate
                        {
                            weakSelf.Get();
                            var parameters = new ReviewScheduledTransferParameters(transfer);
                            _navigationService.Navigate<ReviewScheduledTransferViewModel, ReviewScheduledTransferParameters>(parameters);
                        };

                        row.OnSelected = action;

                        scheduledTransfers.Add(row);
                    }
                }
                var currentSectionTitle = LocalizedString("id_transfer_section_current");
                var current = new SectionViewModel<NameValueRowViewModel>(currentTransfers, currentSectionTitle, this);
                var scheduledSectionTitle = LocalizedString("id_transfer_section_scheduled");
                var scheduled = new SectionViewModel<NameValueRowViewModel>(scheduledTransfers, scheduledSectionTitle, this);

                var sections = new ObservableCollection<SectionViewModel<NameValueRowViewModel>>();

                // A section is added only if it has rows, so with no transfers the list is empty
                // but not null.
                if (current.Items.Count > 0)
                {
                    sections.Add(current);
                }
                if (scheduled.Items.Count > 0)
                {
                    sections.Add(scheduled);
                }

                PendingTransfers = sections;

                // Raised again after the property is set, so bindings refresh the list.
                RaisePropertyChanged(() => PendingTransfers);
            }
        }

        /// <summary>
        /// Unsubscribing stops reload messages from starting Initialize on this instance after it
        /// is disposed.
        /// </summary>
        public override void Dispose()
        {
            _messenger.Unsubscribe<ReloadMessage>(_reloadMessageToken);
        }
    }

    /// <summary>
    /// Maps null to false and an empty section list to true; any list with sections gives false.
    /// For example, zero sections gives true, while one section gives false.
    /// </summary>
    public class ItemsCountValueConverter : MvxValueConverter<ObservableCollection<SectionViewModel<NameValueRowViewModel>>, bool>
    {
        protected override bool Convert(ObservableCollection<SectionViewModel<NameValueRowViewModel>> value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }

            return value.Count == 0;
        }
    }

    /// <summary>
    /// Built inside each row's action and passed to Navigate; it holds the selected
    /// PendingTransferInfo as received.
    /// </summary>
    public class ReviewScheduledTransferParameters
    {
        public PendingTransferInfo TransferInfo;

        public ReviewScheduledTransferParameters(PendingTransferInfo transferInfo)
        {
            this.TransferInfo = transferInfo;
        }
    }
}
