/*
 * Lets the member pick how a new card is shipped and records that choice in the shared
 * NewCardContainer.Current state for later workflow steps. Initialize fetches the delivery options
 * and the member's personal info, fills Options and reselects any earlier choice. Selecting an
 * enabled cell stores the delivery info, the address and any shipping charge, and enables the
 * complete command. DoNext and DoPreviousAsync then route forward or back based on that container
 * state. An option counts as the EXPRESS-after-mail case when its type is EXPRESS and
 * _firstOptionIsMail is set; that case defers the address and leads to the add funds step.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.Settings;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dialogs;
using Conditions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    [Analytics("New Card - Delivery Option", "New Card")]
    public class ChooseDeliveryNewCardViewModel : NewCardWorkflowViewModel, IMultipleChoiceViewModel<DeliveryOptionViewModel>
    {
        private readonly ICardManagementService _cardManagementService;
        private ISettingsRepository _settings;

        /// <summary>
        /// Chosen in ReloadViewModel: the member's mailing address if one exists, otherwise the
        /// first address on file.
        /// </summary>
        private AddressInfo _selectedAddress;

        private ObservableCollection<DeliveryOptionViewModel> _options = new ObservableCollection<DeliveryOptionViewModel>();
        private DeliveryOptionViewModel _selectedOption;

        /// <summary>
        /// True when the first enabled option is EXPRESS. For options [STANDARD unavailable,
        /// EXPRESS available], the first enabled option is EXPRESS, so this becomes true.
        /// </summary>
        private bool _firstOptionIsMail;
        private bool _isLoading;

        public override string HelpKey => "HelpSectionNewCard3";

        public ChooseDeliveryNewCardViewModel(ICardManagementService cardManagementService, ISettingsRepository settings)
        {
            _cardManagementService = cardManagementService;
            // Workflow progress value for this step; the cell command later sets Progress to 0.3f
            // once an option is chosen.
            InitialProgress = 0.8f;
            _settings = settings;
            Title = StringServices.LocalizedString("AddCard_ReviewAddress");
        }

        public override async Task Initialize()
        {
            Header = StringServices.LocalizedString("NewCard_DeliveryOption");

            Subheader = StringServices.LocalizedString("LoadingText_GenericLoading");

            // Header and subheader are set before the awaits so the loading text shows while
            // options are fetched.
            await base.Initialize().ConfigureAwait(false);

            await ReloadViewModel().ConfigureAwait(false);
        }

        public ObservableCollection<DeliveryOptionViewModel> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        /// <summary>
        /// Disabled cells only explain why they are unavailable; enabled cells become the selection
        /// and write it into the shared container.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxAsyncCommand<DeliveryOptionViewModel>(async option =>
        {
            if (!option.Enabled)
            {
                // Shows the first non-empty message as an alert, then leaves without changing the
                // selection or enabling the complete command.
                if (option.ShippingInfo.Messages.Any(m => !string.IsNullOrEmpty(m.Message)))
                {
                    var message = option.ShippingInfo.Messages?.Where(m => !string.IsNullOrEmpty(m.Message)).First();

                    if (message.HasValue)
                    {
                        var parameters = new FeatureNotAvailableDialogParameters(StringServices.LocalizedString("Alert_Title"), message.Value.Message);
                        await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(parameters);
                    }
                }

                return;
            }

            // Stores the choice, then marks it as the only selected item in Options.
            _selectedOption = option;

            CompleteUserCommand.Enabled = true;
            Progress = 0.3f;

            Options.DeselectAll();
            Options.SelectItem(option);

            // Copies only ShippingInfo into a fresh, enabled view model, so later steps get no
            // display texts from the cell.
            var deliveryInfo = new DeliveryOptionViewModel(_selectedOption?.ShippingInfo, null, null, null)
            {
                Enabled = true
            };

            // When an EXPRESS choice follows a first-enabled EXPRESS option, DeliveryAddress is
            // cleared and the address is held in TempDeliveryAddress instead. The unselected
            // options are kept in OtherShippingOptions for the next step.
            if (deliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS && _firstOptionIsMail)
            {
                NewCardContainer.Current.DeliveryAddress = null;

                NewCardContainer.Current.DeliveryInfo = deliveryInfo;
                NewCardContainer.Current.TempDeliveryAddress = _selectedAddress?.FormattedAddress;
                NewCardContainer.Current.OtherShippingOptions = Options
                                                                .Select(o => o)
                                                                .Where(o => !o.Selected)
                                                                .ToList();
            }
            else
            {
                NewCardContainer.Current.DeliveryInfo = deliveryInfo;
                NewCardContainer.Current.DeliveryAddress = _selectedAddress?.FormattedAddress;

                // A positive cost adds a TransferAccount entry that describes the formatted
                // charge. A free option clears any entry left by an earlier paid choice.
                if (option.ShippingInfo.Cost > 0)
                {
                    NewCardContainer.Current.TransferAccount = new TransferAccountInfoViewModel(null, StringServices.LocalizedString("DeliveryAddress_ShippingMethodExpediteCostDescription", option.ShippingInfo.FormatCost()), StringServices.LocalizedString("DeliveryAddress_ShippingMethodExpediteCostDetail"));
                }
                else
                {
                    NewCardContainer.Current.TransferAccount = null;
                }
            }
        });

        protected async override Task DoNext()
        {
            // Reads the DeliveryInfo that the cell command stored and repeats its EXPRESS test, so
            // DoNext goes to add funds exactly when the cell command took the temporary-address
            // path.
            if (NewCardContainer.Current.DeliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS && _firstOptionIsMail)
            {
                await NavigateTo<AddFundsNewCardViewModel>(WorkflowViewModel.HintNext);
                return;
            }
            else if (NewCardContainer.Current.Account.ShowDisclosure)
            {
                await NavigateTo<ATMCardDisclaimerViewModel>(WorkflowViewModel.HintNext);
            }
            else
            {
                ChangePresentation(new FinalizeWorkflowPresentationHint(StringServices.LocalizedString("AddCard_CompletedHeader"), GetType()));
            }
        }

        protected override Task DoPreviousAsync()
        {
            // Clears the shipping row on the review screen before going back, so a stale choice is
            // not shown there.
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewNewCardViewModel.RowType.CardShippingInfo));

            // Goes back to card image selection when the account has several card types. Otherwise
            // it goes to member selection when members exist, or to account selection when they do
            // not.
            var hasMultipleCardTypes = NewCardContainer.Current.Account.HasMultipleCardType;

            if (hasMultipleCardTypes)
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseCardImageViewModel)));
            }
            else
            {
                if (NewCardContainer.Current.Members.Count() > 0)
                {
                    _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardMemberViewModel)));
                }
                else
                {
                    _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseNewCardAccountViewModel)));
                }
            }
            // Navigation happens through presentation hints, so there is nothing to await.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads delivery options and the saved address; a failed call is shown by the load proxy
        /// and IsLoading is reset in every case.
        /// </summary>
        public async Task ReloadViewModel()
        {
            try
            {
                IsLoading = true;

                // The delivery options call is started without being awaited. It runs while
                // personal info is fetched, and its result is awaited afterwards.
                var deliveryInfoTask = Load.Get().Call(_cardManagementService.GetDeliveryOptions, DeliveryFeatureType.NewCard.ToString(), NewCardContainer.Current.Account.ShareID);

                var isSuccessful = await Load.Get().Call(_settings.FetchPersonalInfo, false);

                var deliveryInfoResult = await deliveryInfoTask;

                // The saved address is only taken when the member has one; otherwise
                // _selectedAddress keeps its earlier value, possibly null.
                var addresses = isSuccessful.IsSuccess ? isSuccessful.Value.Info?.Addresses : null;
                if (addresses != null && addresses.Count > 0)
                {
                    _selectedAddress = addresses.FirstOrDefault(a => a.IsMailingAddress) ?? addresses[0];
                }

                // Options are rebuilt only on a successful result; after a failure the earlier
                // list stays in place.
                if (deliveryInfoResult.IsSuccess && deliveryInfoResult.Value.Info?.CardDeliveryOptions != null)
                {
                    NewCardContainer.Current.InitTransferFlow = deliveryInfoResult.Value.InitTransferFlow;
                    // Each option's Enabled flag follows IsAvailable, so unavailable options stay
                    // listed but can only show their message.
                    var options = deliveryInfoResult.Value.CardDeliveryOptions
                        .Select(m => new DeliveryOptionViewModel(m, m.Description, m.ShippingTimeFrame, m.FormatCost()) { Enabled = m.IsAvailable })
                        .ToList();
                    // When no option is enabled, _firstOptionIsMail keeps its earlier value.
                    var firstEnabled = options.FirstOrDefault(o => o.Enabled);

                    if (firstEnabled != null)
                    {
                        _firstOptionIsMail = firstEnabled.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS;
                    }

                    // The existing collection is cleared and refilled rather than replaced, so
                    // views bound to Options see the changes.
                    Options.Clear();
                    foreach (var option in options)
                    {
                        Options.Add(option);
                    }

                    // After a reload or on return to this step, the earlier choice is reselected
                    // by matching its shipping type. The complete command is not enabled here.
                    if (NewCardContainer.Current.DeliveryInfo != null)
                    {
                        var previous = Options.FirstOrDefault(o => o.ShippingInfo.ShippingType == NewCardContainer.Current.DeliveryInfo.ShippingInfo.ShippingType);

                        if (previous != null)
                        {
                            Options.SelectItem(previous);
                        }
                    }
                }
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
