/*
 * Drives the transfers landing screen: each time the view appears it loads the user's transfer
 * accounts through the repository and picks the headers and commands to show. If the repository
 * returns an empty list, it asks the transfer service for from-accounts. If exactly one comes
 * back, it posts that account to get to-accounts, and a single equal entry switches the screen to
 * a "Check Status" state. Any other outcome builds the normal primary command and three user
 * commands. A messenger subscription forces a reload when accounts change and is released in
 * Dispose.
 */
using SelvaVan.Core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Converters;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using Refit;
using ModernHttpClient;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Extensions;
using System.Collections.ObjectModel;
using SelvaVan.Core.Utilities;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Manage;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers
{
    public class TransferLandingViewModel : DashboardLandingViewModel
    {
        /// <summary>
        /// Static, so it is localized once for the type; Initialize copies it into the base Title.
        /// </summary>
        public static readonly string Title = StringServices.LocalizedString("Transfers");

        readonly ITransferService _transferApi;
        readonly ITransferAccountsRepository _transferAccountsRepository;
        /// <summary>
        /// Held so Dispose can hand the same token back to Unsubscribe.
        /// </summary>
        readonly MvxSubscriptionToken _subscriptionToken;

        /// <summary>
        /// Result of the service's FromAccounts call, used only in the empty-repository fallback.
        /// </summary>
        IList<TransferAccountInfo> _serverAccounts;
        /// <summary>
        /// Result of posting the single server account to ToAccounts.
        /// </summary>
        IList<TransferAccountInfo> _pendingAccount;
        /// <summary>
        /// Accounts from the repository; despite the name these are TransferPayeeInfo records,
        /// whose PayeeStatus drives the pending flag.
        /// </summary>
        IList<TransferPayeeInfo> _fromAccounts;

        public override string HelpKey => Constants.Help.Keys.Transfers;

        public TransferLandingViewModel(ITransferService transferService, ITransferAccountsRepository transferAccountsRepository, IMvxMessenger messenger)
            : base(messenger)
        {
            this._transferApi = transferService;
            this._transferAccountsRepository = transferAccountsRepository;
            // Subscribed in the constructor, so update messages trigger reloads even before the
            // view first appears.
            _subscriptionToken = messenger.Subscribe<TransferAccountsUpdatedMesssage>(OnAccountsUpdated);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            base.Title = TransferLandingViewModel.Title;

            SubHeader = StringServices.LocalizedString("Transfer Funds");
            Header = StringServices.LocalizedString("Where would you like to transfer funds?");
            // Provisional command; LoadLanding replaces it once the account data arrives.
            PrimaryUserCommand = new AsyncUserCommand(Transfer, StringServices.LocalizedString("Add New External Account"), true);
        }

        /// <summary>
        /// async void because it overrides a void lifecycle hook; this first load passes force as
        /// false.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await LoadLanding();
        }

        /// <summary>
        /// force is passed to FetchAccounts; the error retry and account-update messages pass true.
        /// </summary>
        public async Task LoadLanding(bool force = false)
        {
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                        .Call(_transferAccountsRepository.FetchAccounts, force);
            if (response.IsSuccess)
            {
                _fromAccounts = response.Value.Accounts;
                // Only an empty, non-null list enters the fallback; a null list skips it and goes
                // straight to the normal commands.
                if (_fromAccounts != null && _fromAccounts.Count < 1)
                {
                    var serverAccounts = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                .Call(_transferApi.FromAccounts);

                    if (serverAccounts.IsSuccess)
                    {
                        _serverAccounts = serverAccounts.Value.Accounts;
                        // Example: the server reports one account, so that one account becomes the
                        // request for the to-account lookup.
                        if (_serverAccounts != null && _serverAccounts.Count == 1)
                        {
                            var localOnlyAccounts = await Load.Post(_serverAccounts.FirstOrDefault()).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                            .Call(_transferApi.ToAccounts);
                            if (localOnlyAccounts.IsSuccess)
                            {
                                _pendingAccount = localOnlyAccounts.Value.Accounts;
                                if (_pendingAccount != null && _pendingAccount.Count == 1)
                                {
                                    // Compared with TransferAccountInfo's == operator; when it
                                    // holds, the single account is treated as awaiting linking.
                                    if (this._pendingAccount[0] == this._serverAccounts[0])
                                    {
                                        PrimaryUserCommand = new AsyncUserCommand(AddAccount, StringServices.LocalizedString("Check Status"), true);
                                        SubHeader = StringServices.LocalizedString("Thank you for linking your"
                                                + "\n" + "External Banking Account!" + "\n");
                                        // Returning here skips the UserCommands assignment, so the
                                        // list keeps whatever an earlier load or the base class
                                        // set.
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached on every successful fetch except the matched single-account case,
                // including when any nested call fails.
                PrimaryUserCommand = new AsyncUserCommand(Transfer, StringServices.LocalizedString("Add New External Account"), true);
                UserCommands = new ObservableCollection<UserCommand>()
                {
                    new TransferAccountsAsyncUserCommand(ManageTransferAccount, StringServices.LocalizedString("Manage Transfer Accounts"), true),
                    new AsyncUserCommand(ManageScheduledTransfers, StringServices.LocalizedString("Quick Transfer"), true),
                    new TransferHistoryAsyncUserCommand(TransferHistory, StringServices.LocalizedString("Transfer History"), true)
                };

                // Index 0 is the TransferAccountsAsyncUserCommand created just above, so this cast
                // always succeeds.
                var accountCmd = UserCommands[0] as TransferAccountsAsyncUserCommand;
                // A PROCESSED payee status marks the account-management command as having a
                // pending account.
                accountCmd.HasPendingAccount = _fromAccounts != null && _fromAccounts.Where(account => account.PayeeStatus == PayeeStatus.PROCESSED).Any();
            }
            else
            {
                // The retry closure forces a fresh repository fetch instead of reusing cached
                // data.
                PrepareForError(new Func<Task>(() => LoadLanding(true)));
            }
        }

        /// <summary>
        /// Bound to the "Check Status" command.
        /// </summary>
        async Task AddAccount()
        {
            await _navigationService.Navigate<ReviewAddTransferViewModel>();
        }

        /// <summary>
        /// Bound to "Add New External Account", both initially and after a normal load.
        /// </summary>
        async Task Transfer()
        {
            await _navigationService.Navigate<ReviewTransferViewModel>();
        }

        async Task ManageTransferAccount()
        {
            await _navigationService.Navigate<TransferAccountsViewModel>();
        }

        async Task ManageScheduledTransfers()
        {
            await _navigationService.Navigate<ManageScheduledTransfersViewModel>();
        }

        async Task TransferHistory()
        {
            await _navigationService.Navigate<TransferHistoryViewModel>();
        }

        /// <summary>
        /// Account-management command carrying a pending flag that views can bind to.
        /// </summary>
        public class TransferAccountsAsyncUserCommand : AsyncUserCommand
        {
            bool _hasPendingAccount;
            public bool HasPendingAccount
            {
                get { return _hasPendingAccount; }
                // SetProperty raises change notification, so bound views update when LoadLanding
                // sets the flag.
                set { this.SetProperty(ref _hasPendingAccount, value, nameof(TransferAccountsAsyncUserCommand.HasPendingAccount)); }
            }

            public TransferAccountsAsyncUserCommand(Func<Task> task, string title, bool enabled = true, bool hidden = false): base(task, title, enabled, hidden) { }
        }

        /// <summary>
        /// Adds nothing beyond its own type, which sets the history command apart from plain
        /// AsyncUserCommand instances.
        /// </summary>
        public class TransferHistoryAsyncUserCommand : AsyncUserCommand
        {
            public TransferHistoryAsyncUserCommand(Func<Task> action, string title = null, bool enabled = true, bool hidden = false) : base(action, title, enabled, hidden) { }
        }
        
        public void OnAccountsUpdated(TransferAccountsUpdatedMesssage message)
        {
            // The handler returns without waiting for the reload to finish.
            Task.Run(new Func<Task>(() => LoadLanding(true)));
        }

        public override void Dispose()
        {
            base.Dispose();
            // Runs after base disposal, using the token saved at construction.
            this.Messenger.Unsubscribe<TransferAccountsUpdatedMesssage>(_subscriptionToken);
        }
    }
}
