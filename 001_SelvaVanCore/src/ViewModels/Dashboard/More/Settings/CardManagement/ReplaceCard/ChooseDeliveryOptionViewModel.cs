/*
 * Runs the replace-card step where the user picks how the new card is delivered. Initialize sets
 * the screen text and then calls ReloadViewModel, which fetches delivery options and personal info
 * together, picks a member address and queues the options onto the main thread. Selecting a cell
 * either explains why a disabled option can't be used, or records the choice, address and any
 * shipping cost in the shared ReplaceCardContainer.Current. DoNext reads that container back:
 * express shipping with a known address continues the workflow, and any other choice finishes it.
 * DoPreviousAsync jumps back to a step chosen by member count and card type.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using Conditions;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.Settings;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    [Analytics("Replace - Delivery Option", "Replace Card")]
    public class ChooseDeliveryOptionViewModel : ReplaceCardWorkflowViewModel,
        ILoadableViewModel,
        IMultipleChoiceViewModel<DeliveryOptionViewModel>
    {
        private readonly ICardManagementService cardManagementService;
        private readonly IMvxMainThreadDispatcher dispatcher;
        private ISettingsRepository settingsRepository;
        /// <summary>
        /// Set by ReloadViewModel to the mailing address if there is one, else the first address.
        /// CellSelectedCommand copies its formatted text into the container.
        /// </summary>
        private AddressInfo memberAddress;

        /// <summary>
        /// Assigned only by CellSelectedCommand. Once set, ReloadViewModel skips the fetch and only
        /// re-marks which option is selected.
        /// </summary>
        private DeliveryOptionViewModel selectedOption;
        /// <summary>
        /// Together with an express option, this flag picks the branch in both CellSelectedCommand
        /// and DoNext, so the two stay consistent.
        /// </summary>
        private bool hasMemberAddress;

        public override string HelpKey => "ReplaceCard_Delivery";

        ObservableCollection<DeliveryOptionViewModel> options = new ObservableCollection<DeliveryOptionViewModel>();
        public ObservableCollection<DeliveryOptionViewModel> Options
        {
            get { return options; }
            set { this.SetProperty(ref options, value); }
        }

        bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            set { this.SetProperty(ref isLoading, value); }
        }

        public ChooseDeliveryOptionViewModel(
            ICardManagementService cardManagementService,
            SelvaVan.Core.Services.ISettingsRepository settings)
        {
            this.cardManagementService = cardManagementService;
            // Progress is set to the same fraction once an option is chosen, so choosing an option
            // leaves the progress value unchanged.
            InitialProgress = 23.0 / ReviewReplaceCardViewModel.TotalSteps;
            settingsRepository = settings;
            // Resolved from the Mvx container rather than injected. ReloadViewModel uses it to add
            // options on the main thread.
            dispatcher = Mvx.Resolve<IMvxMainThreadDispatcher>();
            Title = StringServices.LocalizedString("ReplaceCard");
        }

        public override async Task Initialize()
        {
            CancelUserCommand.Title = StringServices.LocalizedString("CancelReplaceCard");
            Header = StringServices.LocalizedString("ReplaceChooseDelivery");
            Subheader = StringServices.LocalizedString("UntilSetUpOtherShipping");
            // Header text is assigned before the base initialization runs, and options load only
            // after it finishes.
            await base.Initialize().ConfigureAwait(false);
            await ReloadViewModel().ConfigureAwait(false);
        }

        /// <summary>
        /// Being expression-bodied, each read of this property builds a new command around the same
        /// handler.
        /// </summary>
        public ICommand CellSelectedCommand => new MvxAsyncCommand<DeliveryOptionViewModel>(async mi =>
        {
            // A disabled option never changes the selection or the container. At most, the first
            // non-empty message is shown in a dialog.
            if (mi.Enabled == false)
            {
                if (mi.ShippingInfo.Messages.Any(m => string.IsNullOrEmpty(m.Message) == false))
                {
                    // Messages is read without a null check, so the null-conditional here
                    // never helps. The check above ensures First finds a message; the Where filter
                    // means only a non-empty message is shown.
                    var error = mi.ShippingInfo.Messages?.Where(m => string.IsNullOrEmpty(m.Message) == false).First();
                    if (error != null)
                    {
                        var featureNotAvailableParameters = new FeatureNotAvailableDialogParameters(
                                StringServices.LocalizedString("CannotSelectDeliveryOptionCaption"),
                                error.Value.Message);

                        await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(featureNotAvailableParameters)
                            .ConfigureAwait(continueOnCapturedContext: false);
                    }
                }
                return;
            }

            selectedOption = mi;
            //Then deselect and Select it as usual
            Options.DeselectAll();
            Options.SelectItem(mi);
            // The Complete command is enabled only when some option ends up marked selected after
            // the reselect.
            CompleteUserCommand.Enabled = (Options.FirstOrDefault(o => o.Selected == true) != null);

            Progress = 23.0 / ReviewReplaceCardViewModel.TotalSteps;

            // The stored copy carries only the shipping info, with no display text, and is forced
            // enabled regardless of the list item.
            var deliveryInfo = new DeliveryOptionViewModel(selectedOption?.ShippingInfo, null, null, null)
            {
                Enabled = true
            };

            // For express shipping to a known address, the address goes to TempDeliveryAddress and
            // DeliveryAddress is cleared. The unselected options are kept as OtherShippingOptions.
            if (deliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS && hasMemberAddress)
            {
                ReplaceCardContainer.Current.DeliveryAddress = null;
                ReplaceCardContainer.Current.DeliveryInfo = deliveryInfo;
                ReplaceCardContainer.Current.TempDeliveryAddress = memberAddress?.FormattedAddress;
                ReplaceCardContainer.Current.OtherShippingOptions = Options.Where(o => !o.Selected).ToList();
            }
            else
            {
                ReplaceCardContainer.Current.DeliveryInfo = deliveryInfo;
                ReplaceCardContainer.Current.DeliveryAddress = memberAddress?.FormattedAddress;

                // For example, a cost of 0 sets TransferAccount to null. This way, switching from
                // a paid option to a free one drops the earlier charge entry.
                if (mi.ShippingInfo.Cost > 0)
                {
                    ReplaceCardContainer.Current.TransferAccount = new TransferAccountInfoViewModel(
                        null,
                        StringServices.LocalizedString("ReplaceShippingCost", mi.ShippingInfo.FormatCost()),
                        StringServices.LocalizedString("ReplaceShippingCostDescription"));
                }
                else
                {
                    ReplaceCardContainer.Current.TransferAccount = null;
                }
            }
        });

        public async Task ReloadViewModel()
        {
            // IsLoading is lowered at the end, even when a selection exists and no fetch happens.
            IsLoading = true;

            if (selectedOption == null)
            {
                var deliveryOptionsTask = Load.Get().Call(cardManagementService.GetDeliveryOptions, DeliveryFeatureType.Replacement.ToString(), ReplaceCardContainer.Current.CardToReplace.CardNumber);
                var personalDataTask = Load.Get().Call(settingsRepository.FetchPersonalInfo, false);
                // Both requests run at once; a failed one is shown by the load proxy.
                await Task.WhenAll(deliveryOptionsTask, personalDataTask);

                // A failed personal-info request leaves addresses null. memberAddress and
                // hasMemberAddress then end up null and false.
                var addresses = personalDataTask.Result.IsSuccess ? personalDataTask.Result.Value.Info?.Addresses : null;
                // Example: given a non-mailing home address and a mailing PO box, the PO box wins.
                // With no mailing address, the first entry is used. An empty list gives null.
                memberAddress = addresses?.FirstOrDefault(a => a.IsMailingAddress) ?? addresses?.FirstOrDefault();
                // An empty or missing formatted address counts as no address, which routes
                // express shipping to the finishing path.
                hasMemberAddress = !string.IsNullOrEmpty(memberAddress?.FormattedAddress);

                // The clear runs on the calling thread, while the adds below are only queued for
                // the main thread.
                Options.Clear();

                var model = deliveryOptionsTask.Result;
                if (model.IsSuccess && model.Value.Info?.CardDeliveryOptions != null)
                {
                    foreach (var shippingInfo in model.Value.CardDeliveryOptions)
                    {
                        // Each option is copied to a local so the queued main-thread action adds
                        // this instance.
                        var option = new DeliveryOptionViewModel(shippingInfo, shippingInfo.Description, shippingInfo.ShippingTimeFrame, shippingInfo.FormatCost())
                        {
                            Enabled = shippingInfo.IsAvailable
                        };
                        // Disabled options are still added so they can be shown. Their Enabled
                        // flag comes from IsAvailable.
                        dispatcher.RequestMainThreadAction(() => Options.Add(option));
                    }
                }
            }

            // This can run before the queued Adds, in which case the new options keep their
            // default Selected value.
            foreach (var x in Options)
            {
                // Matching uses the ShippingInfo's Equals, not the view-model instance, so a
                // rebuilt option with equal info is reselected.
                x.Selected = selectedOption != null && selectedOption.ShippingInfo.Equals(x.ShippingInfo);
            }
            IsLoading = false;
        }

        protected override async Task DoNext()
        {
            // This repeats the condition from CellSelectedCommand, so the path taken agrees with
            // what was written to the container.
            if (ReplaceCardContainer.Current.DeliveryInfo.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS && hasMemberAddress)
            {
                await NavigateTo<AddFundsToSavingsViewModel>(WorkflowViewModel.HintNext);
            }
            else
            {
                // When the workflow finishes, the hint carries the message that the shipping
                // address may change, along with this step's type.
                _navigationService.ChangePresentation(new FinalizeWorkflowPresentationHint(
                    StringServices.LocalizedString("ShippingAddressMayChange"), GetType()));
            }
        }

        protected override Task DoPreviousAsync()
        {
            // Clear review messages
            _messengerService.Publish(new ClearReviewMessage(this, (int)ReviewReplaceCardViewModel.RowType.CardShippingInfo));

            // Going back with more than one member returns to member choice. For a single member,
            // a credit card returns to the SSN digits step and any other card type returns to
            // lost-or-stolen.
            if (ReplaceCardContainer.Current.Members.Count > 1)
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                    typeof(ChooseMemberViewModel)));
            }
            else if (ReplaceCardContainer.Current.CardToReplace.CardType == Models.API.CardManagement.CardInfoType.Credit)
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                    typeof(LastFourDigitsSSNViewModel)));
            }
            else
            {
                _navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(
                    typeof(LostOrStolenViewModel)));
            }

            // Navigation is done through presentation hints only, so a completed task is returned.
            return Task.CompletedTask;
        }
    }
}
