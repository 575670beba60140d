/*
 * Builds the review screen of the new-card workflow. Each workflow step publishes a messenger
 * message, and a handler here turns it into a review row through AddOrUpdateReviewItem, then moves
 * the footer back to the end. A row's edit action calls ClearReview with that row's RowType number
 * and jumps the workflow back to the step that owns it. On submit, the choices in
 * NewCardContainer.Current become one API request. Initialize also fetches the customer-care phone
 * number used by the address-row dialog.
 */
using SelvaVan.Core.Extensions;
using Conditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using System.Collections.Generic;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    [Analytics("New Card - Review", "New Card")]
    public partial class ReviewNewCardViewModel : WorkflowReviewViewModel, IMvxViewModel<ReviewNewCardParameter>
    {
		public override string HelpKey => "more/settings/cardmanagement/newcard/review";

        public const int TotalSteps = 7;
        protected readonly IAlertService _alertService;

        private readonly ICardManagementService _cardManagementService;
        /// <summary>
        /// Result of NewCardContainer.Create in the constructor. Handlers and SubmitNewCard read
        /// NewCardContainer.Current.
        /// </summary>
        private readonly WorkflowContainerToken _workflowToken;
        private readonly IConfigurationRepository _configurationRepository;

        /// <summary>
        /// Set by Prepare, which MvvmCross calls before Initialize. It stays null when the
        /// parameter carries no card id, and ShowNewCard then navigates without one.
        /// </summary>
        private string _cardId;
        /// <summary>
        /// Filled by Initialize only when the phone lookup succeeds. Until then, or after a failed
        /// lookup, it is null when the address dialog text is built.
        /// </summary>
        private string _customerCarePhone;

        public string SubmitTimeframeText => StringServices.LocalizedString("cardreplacementsubmittimeframe");

        private MvxAsyncCommand _showNewCardCommand;
        public MvxAsyncCommand ShowNewCardCommand
        {
            get => _showNewCardCommand;
            private set => _showNewCardCommand = value;
        }

        /// <summary>
        /// A new command instance is built on every read of this property.
        /// </summary>
        public override ICommand RowSelectedCommand => new MvxAsyncCommand<RowViewModel>(async row =>
        {
            // Address rows are checked before the Enabled test, so they show the
            // feature-not-available dialog even though OnAddressInfo creates them disabled.
            if (row is AddressRowViewModel)
            {
                string strSupportDetail = StringServices.LocalizedString("contactsupport", _customerCarePhone);
                var dialogParameters = new FeatureNotAvailableDialogParameters(StringServices.LocalizedString("featurenotavailable"), strSupportDetail);
                await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(dialogParameters);
                return;
            }

            // Rows with no handler or marked disabled, such as the transfer row built without
            // account info, ignore taps.
            if (row.OnSelected == null || !row.Enabled)
            {
                return;
            }

            row.OnSelected?.Invoke();
        }, null, false);

        private ReplaceFooterRowViewModel _footerRow;
        public ReplaceFooterRowViewModel FooterRow
        {
            get => _footerRow;
            set => this.SetProperty(ref _footerRow, value);
        }

        private bool _isLoadingATMCard;
        public bool IsLoadingATMCard
        {
            get => _isLoadingATMCard;
            set => this.SetProperty(ref _isLoadingATMCard, value);
        }

        public ReviewNewCardViewModel(ICardManagementService cardManagementService, IAlertService alertService, IConfigurationRepository configRepo)
        {
            // Created before the subscriptions so handlers that set FooterRow.ShouldShowDisclaimer
            // or call AddFooterRow find an instance.
            FooterRow = new ReplaceFooterRowViewModel { ShouldShowWarning = false };

            _cardManagementService = cardManagementService;

            // The subscriptions use weak references, and MvvmCross drops a subscription once its
            // token is released. Keeping the tokens in Subscriptions keeps the handlers attached.
            Subscriptions = new List<MvxSubscriptionToken>
            {
                Messenger.Subscribe<NewCardAccountMessage>(OnNewCardAccount, MvxReference.Weak, null),
                Messenger.Subscribe<NewCardMemberMessage>(OnNewCardMember, MvxReference.Weak, null),
                Messenger.Subscribe<NewCardInfoMessage>(OnNewCardInfo, MvxReference.Weak, null),
                Messenger.Subscribe<DeliveryInfoMessage>(OnDeliveryInfo, MvxReference.Weak, null),
                Messenger.Subscribe<AddressInfoMessage>(OnAddressInfo, MvxReference.Weak, null),
                Messenger.Subscribe<TransferAccountMessage>(OnTransferAccount, MvxReference.Weak, null)
            };

            _workflowToken = NewCardContainer.Create();

            ShowNewCardCommand = new MvxAsyncCommand(ShowNewCard);

            ReviewLandingDetail = StringServices.LocalizedString("reviewyourcardinfo");
            _configurationRepository = configRepo;
            Title = StringServices.LocalizedString("card");
            Subheader = StringServices.LocalizedString("cardreplacementsubheader");

            ReviewTitle = StringServices.LocalizedString("newcard");

            Header = StringServices.LocalizedString("newcard");

            ReviewLandingHeader = StringServices.LocalizedString("newcard");

            CompleteReviewUserCommand = new AsyncUserCommand(SubmitNewCard,
                                        StringServices.LocalizedString("requestnewcardcapital"), true, true);

            _alertService = alertService;
        }

        public void Prepare(ReviewNewCardParameter parameter)
        {
            _cardId = parameter.CardId;
        }

        /// <summary>
        /// Runs after Prepare. It refreshes ReviewItems and places the footer before the slower
        /// phone-number call.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            RaisePropertyChanged(() => ReviewItems);

            AddFooterRow();

            // The phone lookup runs after the footer is added, so the screen is already populated
            // while the call is in flight.
            var response = await Load.Get().Call(_configurationRepository.GetPhoneNumber, false);

            if (response.IsSuccess)
            {
                // If the call succeeds but has no customer-care value, a fixed fallback number is
                // used.
                _customerCarePhone = response.Value.Info?.CustomerCare ?? "877-619-6411";
            }
        }

        /// <summary>
        /// Starts the workflow at its first step. The selected card id is passed on when Prepare
        /// supplied one.
        /// </summary>
        private async Task ShowNewCard()
        {
            if (_cardId != null)
            {
                var navParam = new ChooseNewCardAccountParameters(_cardId);
                await _navigationService.Navigate<ChooseNewCardAccountViewModel, ChooseNewCardAccountParameters>(navParam);
            }
            else
            {
                await _navigationService.Navigate<ChooseNewCardAccountViewModel>();
            }
        }

        /// <summary>
        /// Sends the order built in the workflow. A successful call shows the success screen with
        /// the status the server gave the order; the load proxy shows the error of a failed one.
        /// </summary>
        private async Task SubmitNewCard()
        {
            // Every field uses null-conditional access, so a step that was never completed sends
            // null for its value rather than throwing.
            var current = NewCardContainer.Current;
            var request = new Models.API.CardManagement.NewCardSubmit.Request
            {
                ShareId = current.Account?.ShareID,
                PersonId = current.Member?.PersonId,
                CardType = current.CardInfo?.CardType.ToString(),
                DeliveryOptionType = current.DeliveryInfo?.ShippingInfo?.ShippingType.ToString(),
                TransferAccount = current.TransferAccount?.TransferAccountInfo
            };

            var result = await Load.Post(request).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(_cardManagementService.SubmitNewCardRequest);

            if (result.IsSuccess)
            {
                // The server status picks the localized text key. For example, a status of
                // "Pending" reads the key "newcardstatus_Pending".
                var message = StringServices.LocalizedString("newcardstatus_" + result.Value.Status);
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(new SuccessParameters(message));
                // The review is closed only after the success screen has been opened. After a
                // failed call it stays open.
                await _navigationService.Close(this);
            }
        }

        private void OnNewCardAccount(NewCardAccountMessage message)
        {
            // The account step clears the pick (null) when it loads; there is no row to build then.
            if (message.NewCardAccountInfo == null)
                return;
            NewCardRowViewModel row = new NewCardRowViewModel(EditAccount, message.NewCardAccountInfo);

            row.Image = Image.Card;

            AddOrUpdateReviewItem(row);

            AddFooterRow();
        }

        private void OnNewCardMember(NewCardMemberMessage message)
        {
            // Unlike the account handler, this assumes the message always carries account info.
            var row = new MemberNameRowViewModel(EditMember, message.NewCardAccountInfo.Name);

            AddOrUpdateReviewItem(row);

            AddFooterRow();
        }

        private void OnNewCardInfo(NewCardInfoMessage message)
        {
            var row = new NewCardImageRowViewModel(EditCardImage, message.NewCardInfo);

            AddOrUpdateReviewItem(row);

            AddFooterRow();
        }

        /// <summary>
        /// Also sets whether the footer shows its disclaimer, depending on whether the chosen
        /// shipping is express.
        /// </summary>
        private void OnDeliveryInfo(DeliveryInfoMessage message)
        {
            var shippingInfo = message.DeliveryInfo.ShippingInfo;

            // When shipping info is null, no row is built and the footer is not re-added.
            if (shippingInfo != null)
            {
                var shippingType = message.DeliveryInfo.ShippingInfo.ShippingType;

                // A cost of zero or less counts as free. For example, a cost of 0 shows the
                // localized "free" text instead of FormatCost output.
                bool isOrderCardEnabled = message.DeliveryInfo.ShippingInfo.Cost > 0;

                string costText;

                if (isOrderCardEnabled == false)
                {
                    costText = StringServices.LocalizedString("free");
                }
                else
                {
                    costText = message.DeliveryInfo.ShippingInfo.FormatCost();
                }

                string formattedTimeFrame;
                ShippingOptionRowViewModel row;

                // On iPhone the row title is the generic delivery-methods label, with cost and
                // description combined in the trailing text. On other platforms the description is
                // the title and the cost is the trailing text.
                if (MvvmCross.Platform.Mvx.Resolve<IPlatformInfoService>().Platform.Equals("iPhone"))
                {
                    formattedTimeFrame = StringServices.LocalizedString("shippingamount", costText, message.DeliveryInfo.ShippingInfo.Description);
                    row = new ShippingOptionRowViewModel(EditDelivery, StringServices.LocalizedString("deliverymethods"), StringServices.LocalizedString("shippingdescription", message.DeliveryInfo.ShippingInfo.ShippingTimeFrame), formattedTimeFrame);
                }
                else
                {
                    formattedTimeFrame = message.DeliveryInfo.ShippingInfo.Description;
                    row = new ShippingOptionRowViewModel(EditDelivery, formattedTimeFrame, StringServices.LocalizedString("shippingdescription", message.DeliveryInfo.ShippingInfo.ShippingTimeFrame), costText);                
                }

                row.Enabled = message.DeliveryInfo.Enabled;

                // This parses as (shippingType == EXPRESS) == false, so non-express shipping hides
                // the disclaimer and express shows it.
                if (shippingType == Models.API.CardManagement.DeliveryOptions.DeliveryOptsShippingType.EXPRESS == false)
                {
                    FooterRow.ShouldShowDisclaimer = false;
                }
                else
                {
                    FooterRow.ShouldShowDisclaimer = true;
                }

                AddOrUpdateReviewItem(row);

                AddFooterRow();
            }
        }

        /// <summary>
        /// A null address removes any address row instead of adding one. The footer is re-appended
        /// in either case.
        /// </summary>
        private void OnAddressInfo(AddressInfoMessage message)
        {
            var addressInfo = message.AddressInfo;

            if (addressInfo != null)
            {
				var row = new AddressRowViewModel(message.AddressInfo);
				// Disabled address rows still open the support dialog, because RowSelectedCommand
				// checks for address rows before it checks Enabled.
				row.Enabled = false;

				AddOrUpdateReviewItem(row);
            }
            else
            {
                ClearReviewWhere(typeof(AddressRowViewModel));
            }

            AddFooterRow();
        }

        /// <summary>
        /// A null transfer account clears review with index 4, matching RowType.TransferAccount.
        /// </summary>
        private void OnTransferAccount(TransferAccountMessage message)
        {
            var acctInfo = message.TransferAccount;

            if (acctInfo != null)
            {
                // The cost comes from the container, not the message. Delivery info with shipping
                // info must already be set there, or this dereference throws.
                var shippingCost = NewCardContainer.Current.DeliveryInfo.ShippingInfo.FormatCost();
                string costText = shippingCost;

                TransferRowViewModel row;
                if (message.TransferAccount.TransferAccountInfo != null)
                {
                    // The text is description, a space, the account id and a trailing space. For
                    // example, "Savings" and "1234" become "Savings 1234 ".
                    row = new TransferRowViewModel(EditTransferAccount,
                                                    message.TransferAccount.TransferAccountInfo.Description + " " + message.TransferAccount.TransferAccountInfo.AccountId + " ",
                                                    costText);
                }
                else
                {
                    // Without account info, the message's raw value is shown, or an empty string
                    // if it is null. The row is disabled, so tapping it does nothing.
                    var accountText = message.TransferAccount.Value;
                    if (accountText == null)
                    {
                        accountText = "";
                    }
                    row = new TransferRowViewModel(EditTransferAccount, accountText, costText)
                    {
                        Enabled = false
                    };
                }

                // Unlike the other handlers, this one also passes the address row type to
                // AddOrUpdateReviewItem.
                AddOrUpdateReviewItem(row, typeof(AddressRowViewModel));
            }
            else
            {
                ClearReview(4);
            }

            AddFooterRow();
        }

        /// <summary>
        /// Each Edit method passes its RowType number to ClearReview (Account 0 through
        /// TransferAccount 4), restores the footer, then jumps to the workflow step that owns that
        /// row.
        /// </summary>
        private void EditAccount()
        {
            ClearReview(0);

            AddFooterRow();

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardAccountViewModel), true, false));
        }

        private void EditMember()
        {
            ClearReview(1);

            AddFooterRow();

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardMemberViewModel), true, false));
        }

        private void EditCardImage()
        {
            ClearReview(2);

            AddFooterRow();

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseCardImageViewModel), true, false));
        }

        private void EditDelivery()
        {
            ClearReview(3);

            AddFooterRow();

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseDeliveryNewCardViewModel), true, false));
        }

        private void EditTransferAccount()
        {
            ClearReview(4);

            AddFooterRow();

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(AddFundsNewCardViewModel), true, false));
        }

        /// <summary>
        /// On Android nothing is added here. On other platforms, any existing footer is removed and
        /// the same FooterRow instance is appended, so exactly one footer stays last after every
        /// row change.
        /// </summary>
        private void AddFooterRow()
        {
            bool isOrderCardSupported = MvvmCross.Platform.Mvx.Resolve<IPlatformInfoService>().Platform.Equals("Android");

            if (!isOrderCardSupported)
            {
                var footer = FooterRow;

                ReviewItems.RemoveAll(n => n is ReplaceFooterRowViewModel);

                ReviewItems.Add(footer);
            }
        }

        /// <summary>
        /// The numbers match the ClearReview arguments used by the Edit methods and
        /// OnTransferAccount. AddressInfo (5) is not used with ClearReview; address rows are
        /// removed by type instead.
        /// </summary>
        public enum RowType
        {
            Account = 0,
            MemberName = 1,
            CardImage = 2,
            CardShippingInfo = 3,
            TransferAccount = 4,
            AddressInfo = 5
        }
    }
}
