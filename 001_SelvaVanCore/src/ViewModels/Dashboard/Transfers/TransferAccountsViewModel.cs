/*
 * Shows the user's transfer payees grouped into up to three titled sections and keeps the list
 * current. On Initialize, accounts are fetched through the Load helper and the repository's
 * FetchAccounts. They also arrive in a TransferAccountsUpdatedMesssage, which the constructor
 * subscribes to and Dispose unsubscribes from. Both paths build the sections with Transform.
 * ViewAppearing empties the list while it awaits the repository's NotifyAccountsUpdated, and
 * Header and Subheader carry error or empty-state text when nothing is shown. Selecting a row or
 * running the add command navigates to another view model, and the nested row view model defines
 * equality by its payee.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using System.Linq;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.ViewModels.Dialogs;
using System.Windows.Input;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers
{
    [Analytics("Transfer - Manage Accounts", "Transfer")]
    public class TransferAccountsViewModel : LoadableViewModel
    {
        #region Fields
        private readonly IMvxMessenger _messenger;
        private readonly ITransferAccountsRepository _transferService;
        /// <summary>
        /// Kept for the view model's lifetime so Dispose can hand the same token back to
        /// Unsubscribe.
        /// </summary>
        private readonly MvxSubscriptionToken _subscriptionToken;
        private string _header;
        private string _subheader;
        /// <summary>
        /// Starts as an empty collection so the bound view has something to show before any fetch;
        /// RefreshAccounts sets it to null before reloading.
        /// </summary>
        private ObservableCollection<SectionViewModel<TransferAccountRowViewModel>> _accounts = new ObservableCollection<SectionViewModel<TransferAccountRowViewModel>>();
        private AsyncUserCommand _addTransferAccountUserCommand;
        #endregion

        public override string HelpKey => Localized.PageHelpKeys.Transfers.AccountsVerify;

        #region Constructor
        public TransferAccountsViewModel(IMvxMessenger messenger, ITransferAccountsRepository transferService)
        {
            _messenger = messenger;
            _transferService = transferService;

            // The label joins the localized Add prefix, a space and the localized phrase, giving
            // text such as "Add" followed by the translated caption.
            AddTransferAccountUserCommand = new AsyncUserCommand(AddTransferAccount, $"{Localized.Add} {"Add Transfer Account".LocalizedString()}");
            Title = "Manage Accounts".LocalizedString();

            // Subscribed in the constructor, so an update published at any time until Dispose
            // reaches TransferAccountsUpdatedHandler and rebuilds the sections.
            _subscriptionToken = messenger.Subscribe<TransferAccountsUpdatedMesssage>(TransferAccountsUpdatedHandler);
        }
        #endregion

        #region Properties
        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
        }

        public ObservableCollection<SectionViewModel<TransferAccountRowViewModel>> Accounts
        {
            get { return _accounts; }
            set { SetProperty(ref _accounts, value); }
        }

        public AsyncUserCommand AddTransferAccountUserCommand
        {
            get { return _addTransferAccountUserCommand; }
            set { SetProperty(ref _addTransferAccountUserCommand, value); }
        }

        /// <summary>
        /// Each get builds a new command whose lambda starts the navigation and discards the
        /// returned task; RefreshCommand below works the same way.
        /// </summary>
        public ICommand AccountSelectedCommand => new MvxCommand<TransferAccountRowViewModel>(i => _ = AccountSelected(i));
        public ICommand RefreshCommand => new MvxCommand(() => _ = RefreshAccounts());
        #endregion

        #region Methods

        /// <summary>
        /// The base initialization is awaited before the first fetch, which passes useCache as
        /// false.
        /// </summary>
        public async override Task Initialize()
        {
            await base.Initialize();
            await FetchAccounts();
        }

        /// <summary>
        /// The list is replaced with an empty collection and IsLoading stays true until
        /// NotifyAccountsUpdated completes; the rows are refilled when an update message reaches
        /// the handler.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            IsLoading = true;
            Accounts = new ObservableCollection<SectionViewModel<TransferAccountRowViewModel>>();
            await _transferService.NotifyAccountsUpdated();

            IsLoading = false;
        }

        #region EventHandlers
        /// <summary>
        /// useCache is passed to the repository call: false from Initialize, true from
        /// RefreshAccounts. The load options are built from this view model.
        /// </summary>
        private async Task FetchAccounts(bool useCache=false)
        {
            var result = await Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_transferService.FetchAccounts, useCache);

            // A failed call and a successful call with no accounts both take the else branch.
            // There Accounts keeps its current value, and on success Header and Subheader are left
            // as they were.
            if (result.IsSuccess && result.Value.Accounts.Count > 0)
            {
                Accounts = Transform(result.Value.Accounts);
            }
            else
            {
                Header = "Uh Oh!".LocalizedString();
                Subheader = "Your accounts couldn't be loaded".LocalizedString();
            }
        }

        /// <summary>
        /// One pass drops each payee into one of three buckets by TransferAccountType, keeping
        /// input order; any type not named in the switch is left out. The sections are then added
        /// in a fixed order, CU, Card, External, skipping empty buckets. Example: the input
        /// [PorbCard A, PorbRegularInternal B, External C, PorbExternal D] gives CU Accounts [B,
        /// C], Card Accounts [A], External Accounts [D].
        /// </summary>
        private ObservableCollection<SectionViewModel<TransferAccountRowViewModel>> Transform(
            IList<TransferPayeeInfo> accounts)
        {
            var porbRegularInternalAccounts = new List<TransferPayeeInfo>();
            var porbCard = new List<TransferPayeeInfo>();
            var porbExternal = new List<TransferPayeeInfo>();

            foreach (var acc in accounts)
            {
                switch (acc.TransferAccountType)
                {
                    case TransferAccountType.PorbRegularInternal:
                    case TransferAccountType.External:
                        porbRegularInternalAccounts.Add(acc);
                        break;
                    case TransferAccountType.PorbCard:
                    case TransferAccountType.OtherMember:
                        porbCard.Add(acc);
                        break;
                    case TransferAccountType.PorbExternal:
                        porbExternal.Add(acc);
                        break;
                }
            }

            var detailed = new ObservableCollection<SectionViewModel<TransferAccountRowViewModel>>();
            if (porbRegularInternalAccounts.Count > 0)
            {
                // Each row shows the nickname unless it is null or blank, in which case it shows
                // the institution name; the accessory image comes from the payee status.
                var accountSection = new SectionViewModel<TransferAccountRowViewModel>(
                    new ObservableCollection<TransferAccountRowViewModel>(porbRegularInternalAccounts.Select(
                        acc => new TransferAccountRowViewModel(
                            string.IsNullOrWhiteSpace(acc.AccountNickName) ? acc.InstitutionName : acc.AccountNickName,
                            GetPayeeAccessoryImage(acc.PayeeStatus), acc))), "CU Accounts".LocalizedString(), this);

                detailed.Add(accountSection);
            }

            if (porbCard.Count > 0)
            {
                // Card rows fall back to the payee's full name rather than the institution name,
                // and they never get an accessory image.
                var accountSection = new SectionViewModel<TransferAccountRowViewModel>(
                    new ObservableCollection<TransferAccountRowViewModel>(porbCard.Select(
                        acc => new TransferAccountRowViewModel(
                            string.IsNullOrWhiteSpace(acc.AccountNickName) ? acc.FullName : acc.AccountNickName, null, acc))),
                    "Card Accounts".LocalizedString(), this);

                detailed.Add(accountSection);
            }

            if (porbExternal.Count > 0)
            {
                // Built the same way as the CU section: nickname or institution name, plus the
                // status-based image.
                var accountSection = new SectionViewModel<TransferAccountRowViewModel>(
                    new ObservableCollection<TransferAccountRowViewModel>(porbExternal.Select(
                        acc => new TransferAccountRowViewModel(
                            string.IsNullOrWhiteSpace(acc.AccountNickName) ? acc.InstitutionName : acc.AccountNickName,
                            GetPayeeAccessoryImage(acc.PayeeStatus), acc))), "External Accounts".LocalizedString(), this);

                detailed.Add(accountSection);
            }

            return detailed;
        }

        /// <summary>
        /// Maps a payee status to the row's accessory image. Only INPROCESS (pending) gets an image, and every
        /// other status gets none.
        /// </summary>
        private Image? GetPayeeAccessoryImage(PayeeStatus payeeStatus)
        {
            switch (payeeStatus)
            {
                case PayeeStatus.INPROCESS:
                    return Image.BulletError;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Clears the list before refetching with the cache flag set, so stale rows are gone while
        /// the reload runs.
        /// </summary>
        private Task RefreshAccounts()
        {
            Accounts = null;
            return FetchAccounts(true);
        }

        /// <summary>
        /// An empty account list only sets the empty-state text and leaves Accounts unchanged. A
        /// non-empty list rebuilds the sections and clears both texts, which also removes an
        /// earlier error message.
        /// </summary>
        private void TransferAccountsUpdatedHandler(TransferAccountsUpdatedMesssage msg)
        {
            if (msg.Accounts.Count <= 0)
            {
                Header = "No Accounts Added".LocalizedString();
                Subheader = "You do not have any accounts added to transfer your own money between.".LocalizedString();
            }
            else
            {
                Accounts = Transform(msg.Accounts);
                Header = string.Empty;
                Subheader = string.Empty;
            }
        }

        /// <summary>
        /// The selected row's payee is wrapped in the parameters object that the manage screen
        /// receives.
        /// </summary>
        private async Task AccountSelected(TransferAccountRowViewModel account)
        {
            var parameters = new ManageTransferAccountParameters(account.PayeeInfo);
            await _navigationService.Navigate<ManageTransferAccountViewModel, ManageTransferAccountParameters>(parameters);
        }

        private async Task AddTransferAccount()
        {
            await _navigationService.Navigate<ReviewAddTransferViewModel>();
        }
        #endregion

        /// <summary>
        /// Releases the subscription made in the constructor, using the stored token.
        /// </summary>
        public override void Dispose()
        {
            _messenger.Unsubscribe<TransferAccountsUpdatedMesssage>(_subscriptionToken);
        }
        #endregion

        #region Supporting Classes

        /// <summary>
        /// A message that carries only its sender and no payload.
        /// </summary>
        public class RefreshAccountsMessage : MvxMessage
        {
            public RefreshAccountsMessage(object sender) : base(sender)
            {
            }
        }

        /// <summary>
        /// Carries the deleted payee; PayeeInfo is a typed alias for the base MessageObject.
        /// </summary>
        public class AccountDeletedMessage : AldevoMessage<TransferPayeeInfo>
        {
            public TransferPayeeInfo PayeeInfo => MessageObject;

            public AccountDeletedMessage(object sender, TransferPayeeInfo payeeInfo) : base(sender, payeeInfo)
            {
            }
        }

        /// <summary>
        /// A row for one payee, holding its display name, an optional accessory image and the payee
        /// itself for navigation.
        /// </summary>
        public class TransferAccountRowViewModel : RowViewModel
        {
            public TransferPayeeInfo PayeeInfo;
            private Image? _accessoryImage;
            private string _accountName;

            public Image? AccessoryImage
            {
                get { return _accessoryImage; }
                set { SetProperty(ref _accessoryImage, value); }
            }

            public string AccountName
            {
                get { return _accountName; }
                set { SetProperty(ref _accountName, value); }
            }

            public TransferAccountRowViewModel(string accountName, Image? accessoryImage, TransferPayeeInfo payeeInfo) : base(false)
            {
                AccessoryImage = accessoryImage;
                PayeeInfo = payeeInfo;
                AccountName = accountName;
            }
            
            /// <summary>
            /// True for the same instance, or for another row whose PayeeInfo is equal under the ==
            /// operator of TransferPayeeInfo; any object that is not a row gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is TransferAccountRowViewModel other)
                {
                    if (other == null)
                        return false;

                    if (ReferenceEquals(obj, this))
                        return true;

                    return other.PayeeInfo == PayeeInfo;
                }

                return false;
            }

            /// <summary>
            /// Hashes the same PayeeInfo field that Equals compares, so equal rows hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                return PayeeInfo.GetHashCode();
            }

            /// <summary>
            /// A null left operand gives false whatever the right one is, so null == null is false;
            /// otherwise Equals decides.
            /// </summary>
            public static bool operator ==(TransferAccountRowViewModel left, TransferAccountRowViewModel right)
            {
                if ((object)left == null)
                    return false;

                return left.Equals(right);
            }

            /// <summary>
            /// The negation of ==, so two null rows compare as not equal.
            /// </summary>
            public static bool operator !=(TransferAccountRowViewModel left, TransferAccountRowViewModel right)
            {
                return left == right == false;
            }
        }
        #endregion
    }
}
