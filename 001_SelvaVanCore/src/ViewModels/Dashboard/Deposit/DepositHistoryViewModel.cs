/*
 * Builds the deposit history screen. On Initialize it fetches pending and past deposits from the
 * deposit service in parallel and turns them into sections of row view models. Pending deposits
 * form one section. Past deposits get an empty titled header section, followed by one section per
 * calendar day, newest first. Tapping a pending row opens the manage-deposit screen, and a
 * cancellation message removes the matching row from the first section; the messenger subscription
 * made in the constructor is released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Deposit;
using SelvaVan.Core.Models.API.Deposit.History;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    [Analytics("Mobile Deposit - History", "Deposit")]
    public class DepositHistoryViewModel : LoadableViewModel
    {
        private readonly IDepositService _depositService;
        private readonly IMvxMessenger _messenger;
        private MvxSubscriptionToken _token;

        public override string HelpKey
        {
            get { return "Mobile_Deposit_History"; }
        }

        public DepositHistoryViewModel(IDepositService depositService, IMvxMessenger messenger)
        {
            _depositService = depositService;
            Title = StringServices.LocalizedString("Dashboard_Deposits_LongHistory");
            // The token is kept so Dispose can unsubscribe with it.
            _token = messenger.SubscribeOnMainThread<DepositCancelledMessage>(DepositCancelled);
            _messenger = messenger;
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            IsLoading = true;
            var pendingTask = Load.Get().Call(_depositService.Pending);
            var historyTask = Load.Get().Call(_depositService.History);
            // Both requests run concurrently, so reading Result afterwards does not block.
            await Task.WhenAll(pendingTask, historyTask);
            IsLoading = false;

            var pendingResponse = pendingTask.Result;
            var historyResponse = historyTask.Result;

            var sections = new ObservableCollection<DepositHistorySectionViewModel>();

            // A failed or empty response simply leaves its section out.
            if (pendingResponse.IsSuccess && pendingResponse.Value.DepositHistory.Count > 0)
            {
                var rows = pendingResponse.Value.DepositHistory.Select(info => new DepositHistoryRowViewModel(true, info)).ToList();
                sections.Add(new DepositHistorySectionViewModel(rows, StringServices.LocalizedString("Dashboard_Deposits_Section_Pending"), this));
            }
            if (historyResponse.IsSuccess && historyResponse.Value.DepositHistory.Count > 0)
            {
                // This empty section only carries the History title above the per-day sections
                // that follow.
                sections.Add(new DepositHistorySectionViewModel(new ObservableCollection<DepositHistoryRowViewModel>(),
                    StringServices.LocalizedString("Dashboard_Deposits_Section_History"), this));
                // Groups by the date part of CreatedDate. For example, three deposits on one day
                // and one on the previous day yield two sections, with the later day first.
                var r = historyResponse.Value.DepositHistory.GroupBy(info => info.CreatedDate.Date).OrderByDescending(dayGroup => dayGroup.Key.Date).ToList();
                foreach (var group in r)
                {
                    var rows = group.Select(info => new DepositHistoryRowViewModel(false, info)).ToList();
                    sections.Add(new DepositHistorySectionViewModel(rows, group.Key.ToSectionHeader(), this));
                }
            }
            Sections = sections;
        }

        private ObservableCollection<DepositHistorySectionViewModel> _sections;
        public ObservableCollection<DepositHistorySectionViewModel> Sections
        {
            get { return _sections; }
            set { SetProperty(ref _sections, value, "Sections"); }
        }

        public ICommand DepositSelected
        {
            get { return new MvxAsyncCommand<DepositHistoryRowViewModel>(async deposit =>
            {
                // Rows that are not pending do nothing when selected.
                if (deposit.Pending)
                {
                    ManageDepositParameters parameters = new ManageDepositParameters(deposit);
                    await BaseViewModel._navigationService.Navigate<ManageDepositViewModel, ManageDepositParameters>(parameters);
                }
            }); }
        }
        
        private void DepositCancelled(DepositCancelledMessage message)
        {
            // Searches only the first section, matching on DepositId; if no row matches, Remove
            // receives null.
            DepositHistoryRowViewModel exists = Sections[0].Items.Where(row => row.Info.DepositId == message.DepositId).SingleOrDefault();
            Sections[0].Items.Remove(exists);
            // Raised explicitly so the view refreshes after the in-place removal.
            RaisePropertyChanged("Sections");
        }

        public override void Dispose()
        {
            base.Dispose();
            _messenger.Unsubscribe<DepositCancelledMessage>(_token);
        }
    }
}
