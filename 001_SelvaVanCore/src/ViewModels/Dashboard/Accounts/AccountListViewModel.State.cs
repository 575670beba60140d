using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    /// <summary>
    /// The account list's state, its services and the account loading. Selecting a row and the
    /// detail screens are in AccountListViewModel.Navigation.cs.
    /// </summary>
    public partial class AccountListViewModel : DashboardTabViewModel, IBaseTabViewModel
    {
        readonly IAccountsRepository _accountsRepository;
        readonly IAccountService _accountService;
        // The messenger holds its subscriptions weakly, so the tokens are kept here.
        readonly MvxSubscriptionToken _reloadToken;
        readonly MvxSubscriptionToken _nicknameToken;

        ObservableCollection<RowViewModel> _accounts = new ObservableCollection<RowViewModel>();
        /// <summary>
        /// Replaced as a whole on each load, so bindings to the property see the new rows.
        /// </summary>
        public ObservableCollection<RowViewModel> Accounts
        {
            get { return _accounts; }
            set { SetProperty(ref _accounts, value); }
        }

        AccountHeaderViewModel _headerViewModel;
        /// <summary>
        /// Heading is the total deposit balance; HeadingDescription is its label.
        /// </summary>
        public AccountHeaderViewModel HeaderViewModel
        {
            get { return _headerViewModel; }
            set { SetProperty(ref _headerViewModel, value); }
        }

        /// <summary>
        /// The list fragment turns this off when it is restored from a saved state.
        /// </summary>
        public bool ShouldShowSystemMaintenance { get; set; } = true;

        /// <summary>
        /// The state of the account last opened from the list.
        /// </summary>
        public AccountState LastSelectedAccountType { get; private set; }

        int _messageCount;
        public int MessageCount
        {
            get { return _messageCount; }
            set { SetProperty(ref _messageCount, value); }
        }

        UserCommand _messageButtonAction;
        public UserCommand MessageButtonAction
        {
            get { return _messageButtonAction; }
            set { SetProperty(ref _messageButtonAction, value); }
        }

        /// <summary>
        /// Takes the row to open; a null row clears the selection.
        /// </summary>
        public ICommand AccountSelectedCommand { get; private set; }

        public AccountListViewModel(IAccountsRepository accountsRepository, IAccountService accountService, IMvxMessenger messenger)
        {
            _accountsRepository = accountsRepository;
            _accountService = accountService;

            AccountSelectedCommand = new MvxCommand<RowViewModel>(ShowDetailsForRow);
            HeaderViewModel = new AccountHeaderViewModel(headingDescription: StringServices.LocalizedString("AccountListHeaderText"));

            // Both messages may come from a background thread; the rows are bound to the UI.
            _reloadToken = messenger.SubscribeOnMainThread<ReloadAccountsMessage>(OnReload);
            _nicknameToken = messenger.SubscribeOnMainThread<NicknameUpdatedMessage>(NicknameChanged);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            MessageButtonAction = new UserCommand(DoMessageCenter, enabled: true);

            MessageCount = Mvx.Resolve<ISecureMessagesRepository>().LastMessageCount;

            // The list shows its loading rows until the accounts are in.
            IsLoading = true;
            await LoadAccounts(false);
            IsLoading = false;
        }

        /// <summary>
        /// Builds one row per share, loan, credit card, mortgage and joint account, ordered by the
        /// accounts' SortOrder. OrderBy is stable, so rows with equal SortOrder keep that order. A
        /// failed fetch leaves the current rows.
        /// </summary>
        async Task LoadAccounts(bool forceReload)
        {
            var accountResult = await Load.Get().Call<bool, Models.API.Account.Response>(_accountsRepository.FetchAccounts, forceReload);
            if (accountResult.IsSuccess)
            {
                var accounts = new List<AccountViewModel>();

                accounts.AddRange(accountResult.Value.ShareList.Select(AccountVisitors.GetAccountListRow));
                accounts.AddRange(accountResult.Value.LoanList.Select(AccountVisitors.GetAccountListRow));
                accounts.AddRange(accountResult.Value.CreditCardList.Select(AccountVisitors.GetAccountListRow));
                accounts.AddRange(accountResult.Value.MortgageList.Select(AccountVisitors.GetAccountListRow));
                accounts.AddRange(accountResult.Value.JointAccountList.Select(AccountVisitors.GetAccountListRow));

                HeaderViewModel.Heading = accountResult.Value.TotalDepositAmount.ToString("C", Culture.USEnglish);
                Accounts = new ObservableCollection<RowViewModel>(accounts.OrderBy(x => x.SortOrder));
            }
        }

        /// <summary>
        /// AccountsRepository.UpdateAccounts sends this after a fresh fetch, so the rows are rebuilt
        /// from that cached result.
        /// </summary>
        async void OnReload(ReloadAccountsMessage message)
        {
            await LoadAccounts(false);
        }

        public void NicknameChanged(NicknameUpdatedMessage message)
        {
            // SingleOrDefault throws if two account rows share the id. With no match, nothing
            // changes.
            var account =
                Accounts.Where(x => x is AccountViewModel)
                        .Cast<AccountViewModel>()
                        .Where(x => x.AccountInfo.Id == message.AccountId)
                        .SingleOrDefault();
            if (account != null)
            {
                account.AccountName = message.NewNickname;
            }
        }

        async void DoMessageCenter()
        {
            await _navigationService.Navigate<MessagesContainerViewModel>();
        }

        /// <summary>
        /// Called by the tablet list on first creation: while the accounts are still loading, the
        /// detail pane shows the loading placeholder until the first account is opened.
        /// </summary>
        public async Task InitiateLoadingDetail()
        {
            if (IsLoading)
            {
                await ShowLoadingAccountDetail();
            }
        }

        /// <summary>
        /// Sends the current row order to the server after a drag. Only AccountViewModel rows go
        /// into the comma-separated id list; for ids 12, 7 and 30 in that order, the text is
        /// "12,7,30". Aggregate throws if no such rows exist.
        /// </summary>
        public void SendCurrentOrder()
        {
            var ids = Accounts.Where(row => row is AccountViewModel)
                              .Cast<AccountViewModel>().Select(i => i.AccountInfo.Id)
                              .Aggregate((current, next) => current + "," + next);
            Load.Post(new Models.API.Configuration.Rearrange.Request() { AccountIds = ids }).Call(_accountService.Rearrange);
        }

        /// <summary>
        /// Only SetForBottomSheetOrNavigation (itself uncalled) uses this. Dialogs in this app are
        /// shown through the navigation service, which needs no registration.
        /// </summary>
        Task RegisterForDialog()
        {
            return Task.CompletedTask;
        }

        public class SwipableAreaViewModel : RowViewModel
        {
            private ObservableCollection<SwipeViewModel> _cells;
            public class SwipeViewModel : MvxViewModel
            {
                Image _image;
                public Image Image
                {
                    get { return _image; }
                    set { SetProperty(ref _image, value); }
                }
                string _title;
                public string Title
                {
                    get { return _title; }
                    set { SetProperty(ref _title, value); }
                }
                public bool ShowArrowIcon
                {
                    // This is computed from HideArrowIcon, and only HideArrowIcon raises change
                    // notifications.
                    get { return HideArrowIcon == false; }
                }
                bool _hideArrowIcon;
                public bool HideArrowIcon
                {
                    get { return _hideArrowIcon; }
                    set { SetProperty(ref _hideArrowIcon, value); }
                }
                public SwipeViewModel(Image image, string title, Action selectedAction, bool hideArrowIcon = false)
                {
                    Image = image;
                    HideArrowIcon = hideArrowIcon;
                    SelectedCommand = new MvxCommand(selectedAction);
                    Title = title;
                }
                ICommand _selectedCommand;
                public ICommand SelectedCommand
                {
                    get { return _selectedCommand; }
                    set { SetProperty(ref _selectedCommand, value); }
                }
            }
            public SwipableAreaViewModel() : this(new ObservableCollection<SwipeViewModel>())
            {
            }
            /// <summary>
            /// The items are copied into a new collection, so later changes to the passed list do
            /// not reach Cells.
            /// </summary>
            public SwipableAreaViewModel(IList<SwipeViewModel> items) : this(new ObservableCollection<SwipeViewModel>(items))
            {
            }
            public SwipableAreaViewModel(ObservableCollection<SwipeViewModel> items) : base(false, true)
            {
                Cells = items;
            }
            public ICommand CellSelectedCommand
            {
                get
                {
                    // Each get builds a new command. It runs the tapped cell's own command and
                    // passes this row as the parameter.
                    return new MvxCommand<SwipeViewModel>(vm =>
                    {
                        vm.SelectedCommand.Execute(this);
                    });
                }
            }
            public ObservableCollection<SwipeViewModel> Cells
            {
                get { return _cells; }
                set { SetProperty(ref _cells, value); }
            }
        }
    }
}
