/*
 * Keeps an account list tab: it loads account rows and their saved order from vgn, fills Accounts
 * with the ordered rows first, and lets rows be moved, with each move posting the new order back.
 * Reloads come from the reload message, RefreshCommand and commands bubbled up from detail
 * screens, and all of them run OnReloadAsync under one lock. Selecting a row wires navigation on a
 * background task: a flip command chosen by account type, bubbling chains for detail loads and
 * refreshes, and the header's back and flip buttons. Insert picks each row's cell view from its
 * account type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.Configuration.Rearrange;
using SelvaVan.Core.Models.API.History;
using SelvaVan.Core.Models.API.Order;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        /// <summary>
        /// Single-slot semaphore, so only one reload clears and refills Accounts at a time; a
        /// second reload waits at WaitAsync until the first releases it.
        /// </summary>
        private readonly SemaphoreSlim reloadLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Takes the lock, starts the shared progress indicator, reloads, then in finally stops
        /// progress and releases the lock even if loading throws, so a failed load cannot block
        /// later reloads; the exception still reaches the caller.
        /// </summary>
        private async Task OnReloadAsync()
        {
            //We can't do Mvx Resolve progress handler since we are on a background thread.
            await reloadLock.WaitAsync();
            // Progress starts only after the lock is held, so a queued reload does not start the
            // indicator while the previous reload is still running.
            ProgressHandler.Instance.StartProgress();
            try
            {
                Accounts.Clear();
                await InitiateLoadingDetail();
            }
            finally
            {
                ProgressHandler.Instance.DoneProgress();
                reloadLock.Release();
            }
        }

        /// <summary>
        /// Resolves the page data manager on every call; being async void, callers cannot await it
        /// or observe its exceptions.
        /// </summary>
        public async void DoMessageCenter()
        {
           await Mvx.Resolve<IPageDataManager>().ShowMvxView<MessageCenter.MessageCenterViewModel>();
        }

        private void OnReload(ReloadAccountsMessage obj)
        {
            // The reload message starts a background reload without waiting for it; repeated
            // messages run their reloads one at a time. Both paths clear Accounts before inserting.
            Task.Run(() => OnReloadAsync());
        }

        public ICommand AccountSelectedCommand
        {
            get
            {
                // A new command is built on every get of the property, and the whole wiring below
                // runs inside Task.Run, off the thread that ran the command.
                return new MvxCommand<RowViewModel>(async account =>
                {
                    await Task.Run(() =>
                    {
                        ICommand loadCommand = null;
                        ICommand bubbleLoadCommand = null;
                        // Bill-pay and history accounts flip to table stack views; credit card,
                        // loan and line-of-credit types flip to AccountDetailViewModel. For any
                        // other type both commands stay null.
                        switch (account.AccountInfo.Type)
                        {
                            case BillPayPayee.AccountType:
                                loadCommand = Load.Mvx<BillPayViewModel>(new TableStackViewModel(account))
                                                .AnimatedFlip()
                                                .WithOutTransition(account.View);
                                // The target's own load command is kept so that the add-payee
                                // success handler further down can reload the target.
                                bubbleLoadCommand = account.View.GetInjected<TableStackViewModel>()
                                                          .TableStack.LoadCommand;
                                break;
                            case HistoryTransaction.AccountHistoryType:
                                loadCommand = Load.Mvx<TransactionsViewModel>(new TableStackViewModel(account))
                                                .AnimatedFlip()
                                                .WithOutTransition(account.View);
                                bubbleLoadCommand = account.View.GetInjected<TableStackViewModel>()
                                                          .TableStack.LoadCommand;
                                break;
                            case BillPayPayee.CreditCardType:
                            case "Consumer Loan":
                            case BillPayPayee.LineOfCreditType:
                            case "PERSONAL LOC":
                            case "Equity Loan":
                            case "Mortgage Loan":
                                loadCommand = Load.Mvx<AccountDetailViewModel>(new AccountDetailContainerViewModel(account))
                                                .AnimatedFlip()
                                                .WithOutTransition(account.View);
                                bubbleLoadCommand = account.View.GetInjected<AccountDetailContainerViewModel>()
                                                          .LoadCommand;
                                break;
                        }

                        // Uses the same OnReloadAsync as RefreshCommand, so refreshes started from
                        // detail screens go through the same lock and progress handling.
                        var refreshCommand = new MvxAsyncCommand(OnReloadAsync);
                        var detailOutLoad = account.View.GetInjected<AccountDetailViewModel>()
                            .BubbleCommand.Load<BaseAccountViewModel>()
                            .WithMaster().IsBubbling();
                        var detailRefreshOutLoad = account.View.GetInjected<AccountDetailViewModel>()
                            .BubbleCommand("Reload")
                            .WithMaster().IsBubbling();
                        // Chains the detail load to the reload command, so loading the detail also
                        // runs DoReflect on the view model that receives it.
                        detailOutLoad.BubbleTo(detailRefreshOutLoad.Action((vm) => vm.DoReflect()));

                        // Picks the detail content by type. Bill-pay detail bubbles to the list
                        // refresh rather than DoReflect, and line-of-credit and loan types share
                        // AddBasicAccountHandling.
                        switch (account.AccountInfo.Type)
                        {
                            case HistoryTransaction.AccountHistoryType:
                                detailOutLoad.Load<TransactionStackSummaryViewModel>(new TransactionStackSummaryViewModel(account))
                                    .BubbleName<AccountDetailViewModel>()
                                    .Insert<SummaryViewModel>()
                                    .BubbleTo(detailOutLoad.IsBubbling())
                                    .BubbleTo(detailRefreshOutLoad.Action((vm) => vm.DoReflect()));
                                break;
                            case BillPayPayee.AccountType:
                                detailOutLoad.Load<BillPayAccountSummaryViewModel>(new BillPayAccountSummaryViewModel(account))
                                    .BubbleName<AccountDetailViewModel>()
                                    .Insert<SummaryViewModel>()
                                    .BubbleTo(detailOutLoad.IsBubbling())
                                    .BubbleTo(refreshCommand.Load().WithMaster().IsBubbling());
                                break;
                            case BillPayPayee.LineOfCreditType:
                            case "PERSONAL LOC":
                                AddBasicAccountHandling(detailOutLoad, 
                                                        detailRefreshOutLoad, 
                                                        account);
                                break;
                            case BillPayPayee.CreditCardType:
                                detailOutLoad.Load<CreditCardAccountViewModel>(new CreditCardAccountDetailViewModel(account))
                                    .BubbleName<AccountDetailViewModel>()
                                    .Insert<AccountDetail.CreditCardAccountDetailViewModel>()
                                    .BubbleTo(detailOutLoad.IsBubbling())
                                    .BubbleTo(detailRefreshOutLoad.Action((vm) => vm.DoReflect()));
                                break;
                            case "Consumer Loan":
                            case "Equity Loan":
                            case "Mortgage Loan":
                                AddBasicAccountHandling(detailOutLoad,
                                                        detailRefreshOutLoad,
                                                        account);
                                break;
                        }
                        // When a BillPay.AddPayee.Success message arrives, both the selected
                        // target and the whole account list are reloaded.
                        detailOutLoad.Receive<BillPay.AddPayee.Success>()
                                     .BubbleTo(bubbleLoadCommand)
                                     .BubbleTo(refreshCommand.Load().WithMaster().IsBubbling());

                        // The header's back button loads AccountListViewModel again, with a
                        // transition on the selected row's view.
                        account.View.GetInjected<TableStackViewModel>()
                            .TableStack.HeaderViewModel.BackCommand.Load<AccountListViewModel>()
                                                              .WithTransition(account.View);
                                                              
                        // The header's flip button runs the detail chain built above, under the
                        // label set next.
                        account.View.GetInjected<TableStackViewModel>()
                                .TableStack.HeaderViewModel.SetFlipContentCommand(detailOutLoad);
                        account.View.GetInjected<TableStackViewModel>()
                            .TableStack.HeaderViewModel.FlipContentText = "Account Details";

                        // Reached only after all the wiring for this selection is done.
                        Mvx.Resolve<TimeoutListenerService>().HandleTimeout();
                    });
                }
                                     );
            }
        }

        public ICommand RefreshCommand
        {
            get
            {
                return new MvxAsyncCommand(OnReloadAsync);  
            }
        }

        /// <summary>
        /// Starts the list and order requests together and waits for both. Ordered entries with
        /// Position &gt; 0 are inserted first in ascending position, and each is removed from
        /// tempRows; the rest follow in service order. Example: rows A, B, C with orders B=2, C=1,
        /// A=0 give C, B, A, because A's 0 leaves it for the second loop.
        /// </summary>
        public async Task InitiateLoadingDetail()
        {
            Accounts.Clear();
            var dataTask = vgn.List(new List());
            var orderTask = vgn.Order(new AccountOrder());
            await Task.WhenAll(dataTask, orderTask);
            // Both tasks have already completed, so these awaits just return their results.
            var tempRows = (await dataTask)
                .Select(acc => new RowViewModel(acc))
                .ToList();
            foreach (var order in (await orderTask).UniqueAccountOrders.Where(order => order.Position > 0)
                                                   .OrderBy(order => order.Position))
            {
                var pos = tempRows.FindIndex(row => row.AccountInfo.Id == order.AccountId);
                // An order whose id matches no loaded row is skipped. A repeated id is also
                // skipped, because its row was already removed.
                if (pos == -1)
                {
                    continue;
                }
                // Insert builds a fresh RowViewModel from AccountInfo; the rows in tempRows serve
                // only to match ids and keep the service order.
                await Insert(tempRows[pos].AccountInfo);
                tempRows.RemoveAt(pos);
            }
            foreach (var row in tempRows)
            {
                await Insert(row.AccountInfo);
            }
        }

        /// <summary>
        /// History and bill-pay accounts get their simplified cell views, and every other type
        /// keeps RowViewModel's default view. Nothing here is awaited, so it runs synchronously.
        /// </summary>
        private async Task Insert<k>(k row)
            where k : Models.API.Account.BaseAccountInfo
        {
            switch (row.Type)
            {
                case SelvaVan.Core.Models.API.History.HistoryTransaction.AccountHistoryType:
                    Accounts.Add(new RowViewModel(row).WithView<TransactionAccountSimplifiedTableViewCell>());
                    break;
                case BillPayPayee.AccountType:
                    Accounts.Add(new RowViewModel(row).WithView<BillPayAccountSimplifiedTableViewCell>());
                    break;

                default:
                    Accounts.Add(new RowViewModel(row));
                    break;
            }
        }

        /*
         * Move from one index to another, keeping betweens in order as if
         * remove/insert occurred rather then replace.
         */
        public void Move(int oldPosition, int newPosition)
        {
            // Both indices must be below Count, or nothing moves and no order is sent. Trace with
            // A,B,C,D: Move(1,3) inserts B at 4 and removes index 1, giving A,C,D,B. Move(3,1)
            // inserts D at 1 and removes index 4, giving A,D,B,C.
            if (Accounts.Count > oldPosition && Accounts.Count > newPosition)
            {
                var row = Accounts[oldPosition];
                Accounts.Insert(newPosition > oldPosition ? newPosition + 1 : newPosition, row);
                Accounts.RemoveAt(newPosition < oldPosition ? oldPosition + 1 : oldPosition);
                // Every successful move posts the whole current order, not just the changed row.
                SendCurrentOrder();
            }
        }

        public void SendCurrentOrder()
        {
          // Only AccountViewModel rows go into the comma-separated id list sent to the server. For
          // ids 12, 7 and 30 in that order, the text is "12,7,30". Nothing is sent if no such
          // rows exist.
          var ids = string.Join(",", Accounts.Where(row => row is AccountViewModel)
                            .Cast<AccountViewModel>().Select(i => i.Id));
            if (ids.Length == 0)
            {
                return;
            }
            // Wraps the id list in a Request and calls vgn.Rearrange through the post proxy;
            // nothing here uses the result.
            var proxy = Load.Post(new Request() { AccountIds =  ids });
            proxy.Call(vgn.Rearrange);
        }
    }
}
