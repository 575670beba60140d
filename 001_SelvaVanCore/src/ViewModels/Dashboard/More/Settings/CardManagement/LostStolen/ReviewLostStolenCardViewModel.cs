/*
 * Builds the review screen of the report-lost-or-stolen card workflow. Each earlier workflow step
 * publishes a messenger message, and the matching handler turns it into a tappable row that it
 * hands to AddOrUpdateReviewItem, then puts the footer back at the end on Android. Tapping a row
 * clears that row and jumps back to the step that produced it, so the step can publish a fresh
 * message when it finishes. Prepare keeps either a card's details or its id, and these decide
 * where the flow starts and how ChangeCard goes back. Submitting reads the shared
 * LostStolenContainer.Current state, posts a credit or debit request and, on success, shows the
 * success screen, closes this one and sends analytics.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    [Analytics("Lost Stolen Review", "Report Lost or Stolen")]
    public partial class ReviewLostStolenCardViewModel : WorkflowReviewViewModel,
        IMvxViewModel<ReviewLostStolenParameter>
    {
        /// <summary>
        /// One value per kind of review row; the handlers below tell rows apart by their view model
        /// class, not by these values.
        /// </summary>
        public enum RowType
        {
            LostStolenCard,
            Reason,
            Location,
            State,
            Country,
            PINCompromised,
            CardShippingInfo,
            TransferAccount,
            AddressInfo
        }

        public static readonly int TotalSteps = 12;
        /// <summary>
        /// Starts with the warning shown; OnDeliveryInfoMessage turns its disclaimer on for express
        /// shipping only.
        /// </summary>
        ReplaceFooterRowViewModel footerRow = new ReplaceFooterRowViewModel { ShouldShowWarning = true };
        
        /// <summary>
        /// SetProperty raises the change notification, so bindings see a replaced footer.
        /// </summary>
        public ReplaceFooterRowViewModel FooterRow
        {
            get => footerRow;
            set => SetProperty(ref footerRow, value);
        }

        public string SubmitWarning => StringServices.LocalizedString("submit_warning");

        public MvxAsyncCommand ShowLostOrStolenCardCommand { get; private set; }
        /// <summary>
        /// Each read builds a new command that routes the tapped row to OnRowSelected; the false
        /// argument stops a second run from starting while one is still executing.
        /// </summary>
        public override ICommand RowSelectedCommand
        {
            get
            {
                return new MvxAsyncCommand<RowViewModel>((RowViewModel arg) => this.OnRowSelected(arg), null, false);
            }
        }

        readonly ICardManagementService _cardManagementService;
        readonly IAlertService _alertService;
        readonly IConfigurationRepository _configRepo;
        /// <summary>
        /// Token returned by LostStolenContainer.Create() when this view model is built; the data
        /// read at submit time comes from LostStolenContainer.Current.
        /// </summary>
        readonly WorkflowContainerToken _token = LostStolenContainer.Create();

        /// <summary>
        /// Set only by OnPossibleFraudMessage and read in ShowSuccess.
        /// </summary>
        bool _possibleFraud;
        /// <summary>
        /// Set from Prepare; when present, it sends the flow to the warning screen and changes how
        /// ChangeCard goes back.
        /// </summary>
        ReplaceCardInfo _cardInfo;
        string _cardId;
        /// <summary>
        /// Stays false until ChangeCard has once navigated forward to the card chooser; after that,
        /// ChangeCard jumps back instead.
        /// </summary>
        bool _isFromAccountList;
        /// <summary>
        /// Filled in Initialize and shown in the address-change dialog; it stays null if the phone
        /// number call fails.
        /// </summary>
        string _supportPhoneNumber;
        

        public ReviewLostStolenCardViewModel(
            ICardManagementService cardManagementService,
            IAlertService alertService,
            IConfigurationRepository configRepo)
        {
            _cardManagementService = cardManagementService;
            _alertService = alertService;
            _configRepo = configRepo;

            // With no canExecute and concurrency off, a tap while the navigation is still running
            // is ignored.
            ShowLostOrStolenCardCommand = new MvxAsyncCommand(() =>
             this.ShowLostOrStolenCardViewModel(), null, false);
        }

        /// <summary>
        /// Card details take precedence: when both are given, only _cardInfo is kept and the id is
        /// ignored. A null parameter leaves both unset, so the flow opens the card chooser without
        /// arguments.
        /// </summary>
        public void Prepare(ReviewLostStolenParameter parameter)
        {
            if (parameter?.CardInfo != null)
            {
                _cardInfo = parameter.CardInfo;
                return;
            }

            if (parameter?.CardId != null)
            {
                _cardId = parameter.CardId;
            }
        }

        public override async Task Initialize()
        {
            // The base initialization runs first, before the titles and command below are set.
            await base.Initialize();

            ReviewLandingDetail = StringServices.LocalizedString("lost_stolen");
            Header = StringServices.LocalizedString("card_title");
            Subheader = StringServices.LocalizedString("lost_stolen");
            Title = StringServices.LocalizedString("review_title");

            // The submit button is enabled from the start; SubmitReport works from whatever the
            // container holds at that moment.
            CompleteReviewUserCommand = new AsyncUserCommand(
                action: () => this.SubmitReport(),
                title: StringServices.LocalizedString("submit"),
                enabled: true
            );

            // Weak references keep the messenger from holding this view model alive; keeping the
            // tokens in Subscriptions is what keeps the handlers subscribed.
            Subscriptions = new List<MvxSubscriptionToken>
            {
            Messenger.Subscribe<LostStolenCardMessage>(new Action<LostStolenCardMessage>(this.OnLostStolenCardMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<ReasonMessage>(new Action<ReasonMessage>(this.OnReasonMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<LocationMessage>(new Action<LocationMessage>(this.OnLocationMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<StateMessage>(new Action<StateMessage>(this.OnStateMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<CountryMessage>(new Action<CountryMessage>(this.OnCountryMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<PINLostMessage>(new Action<PINLostMessage>(this.OnPINLostMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<PossibleFraudMessage>(new Action<PossibleFraudMessage>(this.OnPossibleFraudMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<DeliveryInfoMessage>(new Action<DeliveryInfoMessage>(this.OnDeliveryInfoMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<AddressInfoMessage>(new Action<AddressInfoMessage>(this.OnAddressInfoMessage), MvxReference.Weak, (string)null),
            Messenger.Subscribe<TransferAccountMessage>(new Action<TransferAccountMessage>(this.OnTransferAccountMessage), MvxReference.Weak, (string)null)
            };
            
            ReviewLandingHeader = StringServices.LocalizedString("card_title");
            ReviewTitle = StringServices.LocalizedString("card_title");
            // Notifies bindings of the list before any step message has arrived, so the view shows
            // the current rows.
            RaisePropertyChanged(() => ReviewItems);
            // On Android this places the footer row in the list before any data row exists.
            this.RefreshFooter();

            var response = await Load.Get().Call<bool, SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response>(
                _configRepo.GetPhoneNumber,
                false
            );

            if (response.IsSuccess)
            {
                // A response with no customer care number falls back to the literal
                // "support_number"; a failed call leaves the field untouched.
                _supportPhoneNumber = response.Value.Info?.CustomerCare ?? "support_number";
            }
        }

        /// <summary>
        /// Picks the first screen of the flow: the warning screen for known card details, the
        /// chooser opened on a given card id, or the plain chooser.
        /// </summary>
        public async Task ShowLostOrStolenCardViewModel()
        {
            if (_cardInfo != null)
            {
                var parameters = new WarningParameters(_cardInfo);
                await _navigationService.Navigate<WarningViewModel, WarningParameters>(parameters);
                return;
            }

            if (!string.IsNullOrEmpty(_cardId))
            {
                var parameters = new ChooseLostStolenCardParameters(_cardId);
                await _navigationService.Navigate<ChooseLostStolenCardViewModel,
                    ChooseLostStolenCardParameters>(parameters);
                return;
            }

            await _navigationService.Navigate<ChooseLostStolenCardViewModel>();
        }

        /// <summary>
        /// Address rows open the address-change dialog with the support number. This check comes
        /// before the Enabled test, so the dialog opens even though address rows are disabled. Any
        /// other row runs its action only when it has one and is enabled.
        /// </summary>
        async Task OnRowSelected(RowViewModel row)
        {
            if (row is AddressRowViewModel)
            {
                var dialogParameters = new FeatureNotAvailableDialogParameters(
                    StringServices.LocalizedString("address_change_title"),
                    StringServices.LocalizedString("address_change_message", _supportPhoneNumber));
                await _navigationService.Navigate<FeatureNotAvailableDialogViewModel,
                    FeatureNotAvailableDialogParameters>(dialogParameters);
                return;
            }

            if (row.OnSelected != null && row.Enabled)
            {
                row.OnSelected();
            }
        }

        void OnLostStolenCardMessage(LostStolenCardMessage message)
        {
            // The row's tap action is ChangeCard, which clears this row and returns to card
            // selection.
            var cvm = new ReplaceCardRowViewModel(() => this.ChangeCard(), message.ReplaceCardInfo);
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnReasonMessage(ReasonMessage message)
        {
            // Only CardStatusReason.LOST shows "report_lost"; any other reason shows
            // "report_stolen".
            var cvm = new ReasonRowViewModel(() => this.ChangeReason(), message.Reason == Models.API.CardManagement.LostStolenCreditSubmit.CardStatusReason.LOST ?
                StringServices.LocalizedString("report_lost"):
                StringServices.LocalizedString("report_stolen"));

            // Set explicitly so the row stays tappable and the reason can be changed.
            cvm.Enabled = true;
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnLocationMessage(LocationMessage message)
        {
            var cvm = new LocationRowViewModel(() => this.ChangeLocation(), message.Location.Name);
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnCountryMessage(CountryMessage message)
        {
            var cvm = new CountryRowViewModel(() => this.ChangeCountry(), message.Country);
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnStateMessage(StateMessage message)
        {
            var cvm = new StateRowViewModel(() => this.ChangeState(), message.State);
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnPINLostMessage(PINLostMessage message)
        {
            var cvm = new PINLostRowViewModel(() => this.ChangePINCompromised(), message.PINLost);
            this.AddOrUpdateReviewItem(cvm, null);
            this.RefreshFooter();
        }
        void OnPossibleFraudMessage(PossibleFraudMessage message)
        {
            // Stores only the flag and adds no row; ShowSuccess reads it after a successful
            // submit.
            _possibleFraud = message.PossibleFraud;
        }
        void OnDeliveryInfoMessage(DeliveryInfoMessage message)
        {
            var shippingInfo = message.DeliveryInfo.ShippingInfo;

            // With shipping info the row is built from that info; without it, the fallback below
            // uses the delivery info's own Description and Value.
            if (shippingInfo != null)
            {
                NameValueRowViewModel nameValue;

                // The disclaimer is shown for EXPRESS only; every other shipping type, NONEWCARD
                // included, hides it.
                if (message.DeliveryInfo.ShippingInfo.ShippingType != DeliveryOptsShippingType.EXPRESS)
                {
                    FooterRow.ShouldShowDisclaimer = false;
                }
                else
                {
                    FooterRow.ShouldShowDisclaimer = true;
                }

                // Choosing no new card gives a row with no price or time, only a way back to the
                // delivery step.
                if (message.DeliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.NONEWCARD)
                {
                    nameValue = new NoCardOptionRowViewModel(() => this.ChangeDeliveryInfo());
                }
                else
                {
                    // A zero or negative cost shows "no_cost": for example, Cost 0 gives
                    // "no_cost", while Cost 5 gives FormatCost()'s text.
                    var costString = (message.DeliveryInfo.ShippingInfo.Cost > 0)
                        ? message.DeliveryInfo.ShippingInfo.FormatCost()
                        : StringServices.LocalizedString("no_cost");
                    
                    var subValue = StringServices.LocalizedString("shipping_method_subvalue_normal_shipping",
                        costString,
                        message.DeliveryInfo.ShippingInfo.Description);

                    // Android Only
                    if (Mvx.Resolve<IPlatformInfoService>().Platform.Equals("Android"))
                    {
                        Action action0 = () => this.ChangeDeliveryInfo();
                        string localizedString1 = StringServices.LocalizedString("shipping_method");

                        var subTitle = StringServices.LocalizedString("shipping_method_subvalue_delivery_date",
                            message.DeliveryInfo.ShippingInfo.ShippingTimeFrame);
                        nameValue = new ShippingOptionRowViewModel(action0, localizedString1, subTitle, subValue);
                    }
                    else
                    {
                        nameValue = new ShippingOptionRowViewModel(
                            () => this.ChangeDeliveryInfo(),
                            shippingPrice:costString,
                            shippingOption:message.DeliveryInfo.ShippingInfo.Description,
                            shippingTime:StringServices.LocalizedString("shipping_method_subvalue_delivery_date", 
                                message.DeliveryInfo.ShippingInfo.ShippingTimeFrame));
                    }
                }
                // The row is only tappable when the delivery step marked its info as enabled.
                nameValue.Enabled = message.DeliveryInfo.Enabled;
                
                // The predicate covers both delivery row classes, the same one ChangeDeliveryInfo
                // clears with, so a no-card row and a shipping row are handled as one slot.
                AddOrUpdateReviewItem(nameValue, x => x is NoCardOptionRowViewModel || x is ShippingOptionRowViewModel, null);
            }
            else
            {
                var cvm = new ShippingOptionRowViewModel(() => this.ChangeDeliveryInfo(), StringServices.LocalizedString("shipping_method"),
                    message.DeliveryInfo.Description, message.DeliveryInfo.Value);
                cvm.Enabled = message.DeliveryInfo.Enabled;
                AddOrUpdateReviewItem(cvm, x => x is NoCardOptionRowViewModel || x is ShippingOptionRowViewModel, null);
            }
            this.RefreshFooter();
        }
        void OnAddressInfoMessage(AddressInfoMessage message)
        {
            // Null, empty or whitespace-only text counts as no address and removes any address row
            // already shown.
            bool addressNull = string.IsNullOrWhiteSpace(message.AddressInfo);
            if (!addressNull)
            {
                var cvm = new AddressRowViewModel(message.AddressInfo);
                // Disabled, so the row's own action never runs; OnRowSelected shows the
                // address-change dialog for it instead.
                cvm.Enabled = false;
                AddOrUpdateReviewItem(cvm, null);
                this.RefreshFooter();
            }
            else
            {
                ClearReviewWhere(typeof(AddressRowViewModel));
                this.RefreshFooter();
            }
        }
        void OnTransferAccountMessage(TransferAccountMessage message)
        {
            var transferInfo = message.TransferAccount;

            if (transferInfo != null)
            {
                // Requires the container to already hold delivery info with shipping info; the
                // transfer row shows that shipping cost.
                var cost = LostStolenContainer.Current.DeliveryInfo.ShippingInfo.FormatCost();

                TransferRowViewModel cvm;
                if (message.TransferAccount.TransferAccountInfo != null)
                {
                    // Shows the account as "Description: AccountId ", for example "Checking: 1234
                    // " followed by the cost.
                    cvm = new TransferRowViewModel(() => this.ChangeTransferAccount(),
                        $"{message.TransferAccount.TransferAccountInfo.Description}: {message.TransferAccount.TransferAccountInfo.AccountId} ",
                        cost);
                }
                else
                {
                    // Without account info the row shows the message's Value, or an empty string,
                    // and is disabled so it can't be changed from here.
                    cvm = new TransferRowViewModel(() => this.ChangeTransferAccount(), 
                        message.TransferAccount.Value ?? string.Empty, cost);
                    cvm.Enabled = false;
                }
                this.AddOrUpdateReviewItem(cvm, typeof(AddressRowViewModel));
            }
            else
            {
                // A null transfer account removes any transfer row shown before.
                ClearReviewWhere(typeof(TransferRowViewModel));
            }
            this.RefreshFooter();
        }

        /// <summary>
        /// Traced: started with card details, the first call navigates forward to the chooser and
        /// sets _isFromAccountList; every later call, and every call when no card details were
        /// given, jumps back to the chooser step. The row is cleared first in both cases.
        /// </summary>
        async void ChangeCard()
        {
            ClearReviewWhere(typeof(ReplaceCardRowViewModel));
            RefreshFooter();
            if (_cardInfo != null && !_isFromAccountList)
            {
                await NavigateTo<ChooseLostStolenCardViewModel>();
                _isFromAccountList = true;
                return;
            }

            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseLostStolenCardViewModel), true, false));
        }
        /// <summary>
        /// Each Change method clears its own row and refreshes the footer before jumping back, so
        /// the step's next message adds the row again rather than leaving a stale one.
        /// </summary>
        private void ChangeReason()
        {
            this.ClearReviewWhere(typeof(ReasonRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                 typeof(ChooseReasonViewModel), true, false));
        }
        private void ChangeLocation()
        {
            this.ClearReviewWhere(typeof(LocationRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(ChooseLocationViewModel), true, false));
        }
        private void ChangeCountry()
        {
            this.ClearReviewWhere(typeof(CountryRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(ChooseCountryViewModel), true, false));
        }
        private void ChangeState()
        {
            this.ClearReviewWhere(typeof(StateRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(ChooseStateViewModel), true, false));
        }
        private void ChangePINCompromised()
        {
            this.ClearReviewWhere(typeof(PINLostRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(PINCompromisedViewModel), true, false));
        }
        /// <summary>
        /// Clears with the same predicate that OnDeliveryInfoMessage uses when adding, so whichever
        /// delivery row is shown is removed.
        /// </summary>
        private void ChangeDeliveryInfo()
        {
            this.ClearReviewWhere(x => x is NoCardOptionRowViewModel || x is ShippingOptionRowViewModel);
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(LostStolenDeliveryViewModel), true, false));
        }
        /// <summary>
        /// Clears the transfer row and returns to the add-funds step, whose next message rebuilds
        /// it.
        /// </summary>
        private void ChangeTransferAccount()
        {
            ClearReviewWhere(typeof(TransferRowViewModel));
            this.RefreshFooter();
            BaseViewModel._navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                typeof(LostStolenAddFundsViewModel), true, false));
        }
        /// <summary>
        /// On Android the footer is a list item. Removing it and appending it again keeps it last
        /// after rows are added: for example, [Card, Footer] plus Reason becomes [Card, Footer,
        /// Reason] and then [Card, Reason, Footer]. Other platforms leave the list unchanged.
        /// </summary>
        private void RefreshFooter()
        {
            var platform = Mvx.Resolve<IPlatformInfoService>();
            if (platform.Platform.Equals("Android"))
            {
                ReviewItems.RemoveAll(x => x is ReplaceFooterRowViewModel);
                ReviewItems.Add(FooterRow);
            }
        }

        /// <summary>
        /// Sends the report: a credit card goes with where and how it was lost, any other card with
        /// the chosen delivery and the account that pays for it. Only a successful call shows the
        /// success screen; the load proxy shows the error of a failed one.
        /// </summary>
        async Task SubmitReport()
        {
            var current = LostStolenContainer.Current;
            Result<Models.API.BooleanResponse> result;
            // Only CardInfoType.Credit takes the credit request; every other card type is sent as
            // a debit request.
            if (current.LostStolenCard.CardType == Models.API.CardManagement.CardInfoType.Credit)
            {
                var request = new Models.API.CardManagement.LostStolenCreditSubmit.Request
                {
                    CardNumber = current.LostStolenCard.CardNumber,
                    PossibleFraud = current.PossibleFraud,
                    Reason = current.Reason.ToString(),
                    Location = current.Location?.Location.ToString(),
                    Country = current.CountryCode,
                    State = current.StateCode,
                    PINLost = current.PINLost
                };
                result = await Load.Post(request).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call(_cardManagementService.SubmitLostStolenCreditCardRequest);
            }
            else
            {
                var request = new Models.API.CardManagement.LostStolenDebitSubmit.Request
                {
                    CardNumber = current.LostStolenCard.CardNumber,
                    Reason = current.Reason.ToString(),
                    DeliveryOptionType = current.DeliveryInfo?.ShippingInfo?.ShippingType.ToString(),
                    TransferAccount = current.TransferAccount?.TransferAccountInfo
                };
                result = await Load.Post(request).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .Call(_cardManagementService.SubmitLostStolenDebitCardRequest);
            }

            // A failed result ends here with no navigation and no analytics.
            if (result.IsSuccess)
            {
                ShowSuccess();
            }
        }

        async void ShowSuccess()
        {
            // The shipping text, with its delivery time frame, is used only when shipping info
            // exists and a new card is being sent; otherwise the plain "success_detail" text is
            // used.
            var deliveryInfo = LostStolenContainer.Current.DeliveryInfo?.ShippingInfo;
            var successDetail = deliveryInfo != null && 
                    deliveryInfo.ShippingType != DeliveryOptsShippingType.NONEWCARD ?
                StringServices.LocalizedString("success_detail_with_shipping",
                LostStolenContainer.Current.DeliveryInfo.ShippingInfo.ShippingTimeFrame) :
            StringServices.LocalizedString("success_detail");

            // Both branches navigate to the success screen with the same detail and then close
            // this review.
            if (_possibleFraud)
            {
                var successParameters = new SuccessParameters(successDetail, 10);
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(
                    successParameters).ConfigureAwait(false);

                // ConfigureAwait(false) lets the rest of this method, including the analytics
                // calls, continue off the calling thread.
                await _navigationService.Close(this).ConfigureAwait(false);
            }
            else
            {
                var successParameters2 = new SuccessParameters(successDetail, 10);
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>
                    (successParameters2).ConfigureAwait(false);

                await _navigationService.Close(this).ConfigureAwait(false);
            }

            // Reports the chosen location's name, or "No location" when none was set.
            var dictionary = new Dictionary<string, string>
            {
                { "Location", LostStolenContainer.Current.Location != null ? LostStolenContainer.Current.Location.Name
                : "No location"}
            };
            BaseViewModel._analyticsService.
                SendEvent("Success", "Report Lost Stolen Review Screen",
                null, dictionary);
            BaseViewModel._analyticsService.
                SendScreenName("Report Lost Stolen Success", "Report Lost Stolen Review Screen");
        }
    }
}
