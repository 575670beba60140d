/*
 * Builds the review step of the replace-card workflow. It listens on the messenger for each choice
 * made in earlier steps, such as the card, member, delivery option, address, transfer account and
 * card holder name, and turns each one into a row in ReviewItems. Rows that can be edited carry a
 * callback that clears that part of the review and jumps the workflow back to the step where it is
 * chosen. Submitting reads every choice from ReplaceCardContainer.Current, posts one replace-card
 * request, and on success shows a success screen and closes the review. On platforms other than
 * Android the footer row is moved back to the end of ReviewItems after every change.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    using Accounts;
    using SelvaVan.Core.Extensions;
    using SelvaVan.Core.Models.API.Configuration.PhoneNumber;
    using SelvaVan.Core.Services.API.CardManagement;
    using SelvaVan.Core.Utilities;
    using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
    using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
    using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
    using SelvaVan.Core.ViewModels.Dialogs;
    using SelvaVan.Core.ViewModels.Help;
    using SelvaVan.Core.ViewModels.Table;
    using Models.API.CardManagement;
    using Models.API.CardManagement.DeliveryOptions;
    using Models.API.Configuration;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;
    using Services;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Input;

    [Analytics("Replace - Review", "Replace Card")]
    public class ReviewReplaceCardViewModel : WorkflowReviewViewModel, IMvxViewModel<ReviewReplaceCardParameter>
    {
        public static readonly int TotalSteps = 8;
        private MvxAsyncCommand showChooseCardCommand;
        private ReplaceFooterRowViewModel footerRow;
        /// <summary>
        /// Set only by Prepare. While it is null, ShowChooseCardCommand opens the card chooser with
        /// no card preselected.
        /// </summary>
        private string cardId;
        /// <summary>
        /// Filled in at the end of Initialize from the configuration phone number. It stays null
        /// until that call succeeds, and it is the format argument of the customer-care dialog
        /// opened for address rows.
        /// </summary>
        private string customerCare;
        private readonly ICardManagementService _service;
        private readonly IAlertService _alert;
        private readonly WorkflowContainerToken _container;
        private readonly IConfigurationRepository _configurationRepo;

        public override string HelpKey => "action_replace_card";

        public MvxAsyncCommand ShowChooseCardCommand
        {
            get { return showChooseCardCommand; }
            private set { showChooseCardCommand = value; }
        }

        public ReplaceFooterRowViewModel FooterRow
        {
            get { return footerRow; }
            set { this.SetProperty(ref footerRow, value); }
        }

        /// <summary>
        /// Only sets up texts and commands; all review rows come later from messenger subscriptions
        /// made in Initialize.
        /// </summary>
        public ReviewReplaceCardViewModel(ICardManagementService cardManagementService, IAlertService alertService, IConfigurationRepository configRepo)
        {
            // Created before anything else so that UpdateFooter always has a footer instance to
            // move to the end of ReviewItems. Its warning starts hidden.
            FooterRow = new ReplaceFooterRowViewModel
            {
              ShouldShowWarning = false
            };
            _service = cardManagementService;
            Title = "action_replace_card".Translate();
            _alert = alertService;
            Subheader = "card_action_replace_subheader".Translate();
            Header = "generic_header_review".Translate();
            ReviewTitle = "again_ensure_information_accurate".Translate();
            ReviewLandingHeader = "generic_header_review".Translate();
            ReviewLandingDetail = "replace_card_review_landing_detail".Translate();
            CompleteReviewUserCommand = new AsyncUserCommand(async () =>
                {
                    // The request is built from the choices kept in the workflow container, and the
                    // success screen is shown only on success. Closing the review keeps the member
                    // from returning to it.
                    var current = ReplaceCardContainer.Current;
                    // Every value goes through null-conditional access, so a step the member never
                    // completed sends a null field instead of throwing. Both ToString calls sit
                    // inside those chains, so a missing card or missing shipping info gives null
                    // rather than an enum name.
                    var request = new Models.API.CardManagement.ReplaceCardSubmit.Request
                    {
                        CardNumber = current.CardToReplace?.CardNumber,
                        CardType = current.CardToReplace?.CardType.ToString(),
                        PersonId = current.Member?.PersonId,
                        SSN = current.LastFourSSN,
                        DeliveryOptionType = current.DeliveryInfo?.ShippingInfo?.ShippingType.ToString(),
                        TransferAccount = current.TransferAccount?.TransferAccountInfo
                    };
                    // The post is made through the Load helper, with this view model passed in its
                    // proxy options. If the result is not a success, nothing else happens here and
                    // the member stays on the review.
                    var result = await Load.Post(request).WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_service.SubmitReplaceCardRequest);
                    if (result.IsSuccess)
                    {
                        // Navigating to the success screen comes before closing the review, so the
                        // review is dismissed only once the success screen has been requested.
                        await BaseViewModel._navigationService.Navigate<SuccessViewModel, SuccessParameters>(new SuccessParameters("replace_card_success".Translate()));
                        await BaseViewModel._navigationService.Close(this);
                    }
                }, "btn_done".Translate(), enabled: true, hidden: false);
            // When Prepare supplied a card id, that id is passed to the chooser; otherwise the
            // chooser opens without a parameter.
            ShowChooseCardCommand = new MvxAsyncCommand(async () =>
            {
                if (cardId != null)
                    await BaseViewModel._navigationService.Navigate<ChooseCardToReplaceViewModel, ChooseCardToReplaceParameters>(new ChooseCardToReplaceParameters(cardId));
                else
                    await BaseViewModel._navigationService.Navigate<ChooseCardToReplaceViewModel>();
            });
            _configurationRepo = configRepo;
            // The token returned by Create is held for the lifetime of this view model. The submit
            // command reads ReplaceCardContainer.Current instead of this field.
            _container = ReplaceCardContainer.Create();
        }

        /// <summary>
        /// The getter builds a new command on every read. Address rows are checked before the
        /// Enabled flag, so they open the customer-care dialog even though they are created
        /// disabled. Any other row runs its OnSelected callback only when it has one and is
        /// enabled.
        /// </summary>
        public override ICommand RowSelectedCommand => new MvxAsyncCommand<RowViewModel>(async mn =>
        {
            if (mn is AddressRowViewModel)
                await BaseViewModel._navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(new FeatureNotAvailableDialogParameters("ios_text_customer_care_generic_header".Translate(),
                "customer_care_feature_not_available_detail".Translate(customerCare)));
            else if (mn.OnSelected != null && mn.Enabled)
                mn.OnSelected?.Invoke();
        });

        /// <summary>
        /// Stores the card id that ShowChooseCardCommand passes on. MvvmCross calls this before
        /// Initialize.
        /// </summary>
        public void Prepare(ReviewReplaceCardParameter parameter)
        {
            cardId = parameter.CardId;
        }

        /// <summary>
        /// The base class initializes first. The subscriptions go into Subscriptions, and each
        /// handler rebuilds one kind of row and then re-appends the footer.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Subscriptions = new List<MvxSubscriptionToken>
            {
                Messenger.Subscribe<CardHolderNameMessage>(message =>
                {
                    // Built with no callback and disabled, so the card holder name cannot be
                    // edited from the review.
                    var row = new CardHolderNameRowViewModel(null, name: message.Name) { Enabled = false };
                    AddOrUpdateReviewItem(row);
                    UpdateFooter();
                }),
                Messenger.Subscribe<ReplaceCardMessage>(mp =>
                {
                    var row = new ReplaceCardRowViewModel(() => {
                        // Each edit callback follows the same order: clear the stale review
                        // entries, put the footer back at the end, then jump to the step that owns
                        // the choice with reloadData set so that step shows fresh data.
                        ClearReview(1);
                        UpdateFooter();
                        BaseViewModel._navigationService.ChangePresentation(
                          new JumpToWorkflowStepPresentationHint(
                              viewModelType: typeof(ChooseCardToReplaceViewModel),
                              reloadData: true,
                              shouldDismissModalVC: false));
                    
                }, 
                  mp.ReplaceCardInfo);
                    AddOrUpdateReviewItem(row);
                    UpdateFooter();
                }),
                Messenger.Subscribe<ReplaceCardMemberMessage>(mq =>
                {
                    var row = new MemberNameRowViewModel(() => {
                        ClearReview(2);
                        UpdateFooter();
                        BaseViewModel._navigationService.ChangePresentation(
                          new JumpToWorkflowStepPresentationHint(
                              viewModelType: typeof(ChooseMemberViewModel),
                              reloadData: true,
                              shouldDismissModalVC: false));
                        
                }, 
                  mq.Member.Name);
                    // Expects a card to replace to be stored in the container before this message
                    // arrives, because the chain is read without null checks. For any card type
                    // other than Debit, the member row is disabled.
                    var card = ReplaceCardContainer.Current.CardToReplace.CardType;
                    if (card != Models.API.CardManagement.CardInfoType.Debit)
                        row.Enabled = false;
                    AddOrUpdateReviewItem(row);
                    UpdateFooter();
                }),
                Messenger.Subscribe<DeliveryInfoMessage>(mr =>
                {
                    // Three cases follow. With no shipping info, a disabled generic row is built
                    // from the message's own description and value. NONEWCARD builds a no-card
                    // row. Any other shipping type builds a shipping row with cost and time frame.
                    var shippingInfo = mr.DeliveryInfo.ShippingInfo;
                    RowViewModel row;
                    if (shippingInfo != null)
                    {
                        if (mr.DeliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS)
                        {
                            // The disclaimer is shown only for express cards; any other shipping
                            // type hides it.
                            FooterRow.ShouldShowDisclaimer = true;  
                        }
                        else
                        {
                            FooterRow.ShouldShowDisclaimer = false;
                        }
                        if (mr.DeliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.NONEWCARD)
                        {
                            row = new NoCardOptionRowViewModel(() => {
                                ClearReviewWhere(rowViewModel => rowViewModel is NoCardOptionRowViewModel || rowViewModel is ShippingOptionRowViewModel);
                                UpdateFooter();
                                BaseViewModel._navigationService.ChangePresentation(
                                  new JumpToWorkflowStepPresentationHint(
                                      viewModelType: typeof(ChooseDeliveryOptionViewModel),
                                      reloadData: true,
                                      shouldDismissModalVC: false));
                            });
                        }
                        else
                        {
                            // A positive cost is formatted. A cost of zero or less shows the
                            // translated free text, so a Cost of 0 appears as the free label
                            // inside the description.
                            var cost = shippingInfo.Cost > 0 ? shippingInfo.FormatCost() : "generic_free".Translate();
                            var description = "confirm_delivery_details_description".Translate(cost, shippingInfo.Description);
                            // The two platforms give the row different arguments. Android gets a
                            // fixed title, the time frame and the combined cost-and-description
                            // text, while other platforms get the shipping description, the time
                            // frame and the bare cost.
                            if (Mvx.Resolve<IPlatformInfoService>().Platform.Equals("Android"))
                            {
                                row = new ShippingOptionRowViewModel(() =>
                                {
                                    ClearReviewWhere(rowViewModel => rowViewModel is NoCardOptionRowViewModel || rowViewModel is ShippingOptionRowViewModel);
                                    UpdateFooter();
                                    BaseViewModel._navigationService.ChangePresentation(
                                      new JumpToWorkflowStepPresentationHint(
                                          viewModelType: typeof(ChooseDeliveryOptionViewModel),
                                          reloadData: true,
                                          shouldDismissModalVC: false));
                                },
                                    "confirm_delivery_title".Translate(),
                                    "delivery_options_time_frame_value".Translate(mr.DeliveryInfo.ShippingInfo.ShippingTimeFrame), description);
                            }
                            else
                            {
                                row = new ShippingOptionRowViewModel(() =>
                                {
                                    ClearReviewWhere(rowViewModel => rowViewModel is NoCardOptionRowViewModel || rowViewModel is ShippingOptionRowViewModel);
                                    UpdateFooter();
                                    BaseViewModel._navigationService.ChangePresentation(
                                      new JumpToWorkflowStepPresentationHint(
                                          viewModelType: typeof(ChooseDeliveryOptionViewModel),
                                          reloadData: true,
                                          shouldDismissModalVC: false));
                                }, mr.DeliveryInfo.ShippingInfo.Description, "delivery_options_time_frame_value".Translate(mr.DeliveryInfo.ShippingInfo.ShippingTimeFrame), cost);
                            }
                        }
                        // When shipping info exists, the message decides whether the row can be
                        // edited. The branch without shipping info always disables it.
                        row.Enabled = mr.DeliveryInfo.Enabled;
                    }
                    else
                    {
                        row = new ShippingOptionRowViewModel(() =>
                        {
                            ClearReviewWhere(rowViewModel => rowViewModel is NoCardOptionRowViewModel || rowViewModel is ShippingOptionRowViewModel);
                            UpdateFooter();
                            BaseViewModel._navigationService.ChangePresentation(
                              new JumpToWorkflowStepPresentationHint(
                                  viewModelType: typeof(ChooseDeliveryOptionViewModel),
                                  reloadData: true,
                                  shouldDismissModalVC: false));
                        }, "confirm_delivery_title".Translate(), mr.DeliveryInfo.Description, mr.DeliveryInfo.Value) { Enabled = false };
                    }
                    // The predicate treats no-card and shipping rows as one kind, so a new
                    // delivery choice replaces whichever of the two was shown before.
                    AddOrUpdateReviewItem(row, rowViewModel => rowViewModel is NoCardOptionRowViewModel || rowViewModel is ShippingOptionRowViewModel);
                    UpdateFooter();
                }),
                Messenger.Subscribe<AddressInfoMessage>(ms =>
                {
                    // A null address removes any address row instead of adding one.
                    if (ms.AddressInfo != null)
                    {
                        var row = new AddressRowViewModel(ms.AddressInfo) { Enabled = false };
                        AddOrUpdateReviewItem(row);
                    }
                    else
                        ClearReviewWhere(typeof(AddressRowViewModel));
                    UpdateFooter();
                }),
                Messenger.Subscribe<TransferAccountMessage>(mt =>
                {
                    if (mt.TransferAccount != null)
                    {
                        // The cost comes from the delivery choice stored in the container, not
                        // from the message. If that choice is missing or gives no formatted cost,
                        // an empty string is shown.
                        var cost = ReplaceCardContainer.Current?.DeliveryInfo?.ShippingInfo?.FormatCost();
                        if (string.IsNullOrEmpty(cost))
                            cost = string.Empty;

                        TransferRowViewModel row;
                        if (mt.TransferAccount.TransferAccountInfo != null)
                        {
                            // The text joins description and account id with trailing space:
                            // Description "Savings" and AccountId "1234" give "Savings 1234 ".
                            row = new TransferRowViewModel(() => {
                                ClearReviewWhere(typeof(TransferRowViewModel));
                                UpdateFooter();
                                BaseViewModel._navigationService.ChangePresentation(
                                  new JumpToWorkflowStepPresentationHint(
                                      viewModelType: typeof(AddFundsToSavingsViewModel),
                                      reloadData: true,
                                      shouldDismissModalVC: false));
                            }, $"{mt.TransferAccount.TransferAccountInfo.Description} {mt.TransferAccount.TransferAccountInfo.AccountId} ", cost);
                        }
                        else
                        {
                            // Without account info, the row shows the message's Value, or an empty
                            // string when that is null, and is disabled so it cannot be edited.
                            row = new TransferRowViewModel(() => {
                                ClearReviewWhere(typeof(TransferRowViewModel));
                                UpdateFooter();
                                BaseViewModel._navigationService.ChangePresentation(
                                  new JumpToWorkflowStepPresentationHint(
                                      viewModelType: typeof(AddFundsToSavingsViewModel),
                                      reloadData: true,
                                      shouldDismissModalVC: false));
                            }, mt.TransferAccount.Value ?? "", cost) { Enabled = false };
                        }
                        AddOrUpdateReviewItem(row, typeof(AddressRowViewModel));
                    }
                    else
                        ClearReviewWhere(typeof(TransferRowViewModel));
                    UpdateFooter();
                })
            };
            // Raised once after subscribing so the view binds to the current list, and the footer
            // is placed before any message arrives.
            RaisePropertyChanged(() => ReviewItems);
            UpdateFooter();
            var phoneNumber = await Load.Get().Call(_configurationRepo.GetPhoneNumber, false);
            if (phoneNumber.IsSuccess)
            {
                // When the call succeeds but Info or CustomerCare is null, the key text itself is
                // stored as the number. A failed call leaves customerCare null.
                customerCare = phoneNumber.Value.Info?.CustomerCare;
                if (customerCare == null)
                    customerCare = "customer_care_default_phone_number";
            }
        }


        public enum RowType
        {
            CardHolderName,
            CardToReplace,
            MemberName,
            CardShippingInfo,
            TransferAccount,
            AddressInfo
        }

        /// <summary>
        /// On Android this returns at once and leaves the list unchanged. Elsewhere it removes
        /// every footer row and appends the same FooterRow instance, so wherever a handler placed a
        /// new row, the footer ends up last. For example, [card, member, footer] plus a new
        /// delivery row becomes [card, member, delivery, footer].
        /// </summary>
        private void UpdateFooter()
        {
            // Compares with the exact string "Android" through string.Equals, which is ordinal and
            // case-sensitive.
            if (Mvx.Resolve<IPlatformInfoService>().Platform.Equals("Android"))
            {
                return;
            }

            var temp = FooterRow;
            ReviewItems.RemoveAll(row => row is ReplaceFooterRowViewModel);
            ReviewItems.Add(temp);
        }

    }
}
