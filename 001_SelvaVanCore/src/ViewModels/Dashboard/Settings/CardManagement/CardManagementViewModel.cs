/*
 * Builds the card management settings screen from a feature list. On first appearance it fetches
 * the list from the card management repository on a background task, turns each feature into a row
 * view model wired to a navigation handler, and appends the rows to Rows on the main thread.
 * RowSelectedCommand checks the tapped row's feature availability. Unavailable features open a
 * dialog with a server message or a localized fallback, and available ones run the row's own
 * handler. Card activation picks its route from the session access level and a stored two-factor
 * setting.
 */
using System.Windows.Input;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;
using System.Linq;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement
{
    [Analytics("Card Management", "Settings")]
    public class CardManagementViewModel : LoadableViewModel
    {
        private readonly ICardManagementRepository _cardManagementRepo;
        private readonly ISessionRepository _sessionRepo;
        /// <summary>
        /// Set true on the first ViewAppeared and never cleared, so the load runs once per instance
        /// and a failed load is not retried when the view appears again.
        /// </summary>
        private bool _loadCardFeatureAttempts;

        /// <summary>
        /// The state and icons the feature rows are built with.
        /// </summary>
        public const bool DISABLED = false;
        public const Image DEFAULT_IMAGE = Image.None;
        public const Image ReportLostStolenCardDrawable = Image.CardProtect;
        public const Image ReplaceCardDrawable = Image.ReplaceCard;
        public const Image AtmRebateDrawable = Image.AtmRebate;
        public const Image TravelNotificationsDrawable = Image.TravelNotification;
        public const Image ActivateCardDrawable = Image.ActivateCard;
        public const Image NewCardDrawable = Image.NewCard;

        /// <summary>
        /// Holds the most recently fetched features; the rows wrap entries from this list as their
        /// FeatureInfo.
        /// </summary>
        private IList<FeatureListInfo> _featureList;
        private MvxObservableCollection<FeatureRowViewModel> _rows = new MvxObservableCollection<FeatureRowViewModel>();
        public MvxObservableCollection<FeatureRowViewModel> Rows
        {
            get { return _rows; }
            private set { _rows = value; }
        }

        public CardManagementViewModel(ICardManagementRepository cardManagementRepo, ISessionRepository sessionRepo)
        {
            Title = StringServices.LocalizedString("CardManagementTitle");
            _cardManagementRepo = cardManagementRepo;
            _sessionRepo = sessionRepo;
        }

        private async Task LoadCardFeatures()
        {
            IsLoading = true;

            // ConfigureAwait(false) lets the rest of this method continue off the UI thread, which
            // is why the bound collection is only touched inside InvokeOnMainThread below.
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_cardManagementRepo.GetFeatureList, false)
                .ConfigureAwait(false);

            // On a failed response no rows are built, so Rows stays as it was.
            if (!response.IsSuccess)
            {
                return;
            }

            _featureList = response.Value.FeatureList;

            var content = new MvxObservableCollection<FeatureRowViewModel>();

            // First throws if the response has no entry whose key casts to the wanted FeatureType,
            // so each of these five features must be in the list. The rows appear in this fixed
            // order whatever order the server sends.
            content.Add(new ReportLostStolenCardRowViewModel(_featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.LOSTSTOLEN))
            {
                OnSelected = () => ReportLostOrStolenTappedAsync()
            });

            content.Add(new ReplaceCardRowViewModel(_featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.REPLACE))
            {
                OnSelected = () => ReplaceCardTapped()
            });

            content.Add(new NewCardRowViewModel(_featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.NEW))
            {
                OnSelected = () => NewCardTappedAsync()
            });

            content.Add(new ActivateCardRowViewModel(_featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.ACTIVATE))
            {
                OnSelected = () => ActivateCardTappedAsync()
            });

            content.Add(new TravelNotificationsRowViewModel(_featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.TRAVELNOTIFICATION))
            {
                OnSelected = () => TravelNotificationsTappedAsync()
            });

            // Unlike the five rows above, the ATM rebate row is added only when its feature is
            // available, so an unavailable rebate is hidden instead of leading to the
            // not-available dialog.
            var atmRebate = _featureList.First(p => (FeatureType)p.FeatureKey == FeatureType.ATMREBATE);

            if (atmRebate.IsAvailable)
            {
                var cell = new AtmRebateRowViewModel(atmRebate)
                {
                    OnSelected = () => AtmRebateDisclaimerTappedAsync()
                };

                content.Add(cell);
            }

            // The rows are built in a local collection and added in one AddRange. IsLoading is
            // cleared in the same main-thread callback, so the view sees the rows and the end of
            // loading together.
            InvokeOnMainThread(() =>
            {
                Rows.AddRange(content);
                IsLoading = false;
            });
        }

        public override string HelpKey => "cardmanagement";

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            if (_loadCardFeatureAttempts)
            {
                return;
            }

            _loadCardFeatureAttempts = true;

            // Fire-and-forget: ViewAppeared returns at once, and the load's outcome is only
            // visible through Rows and IsLoading.
            Task.Run(async delegate { await LoadCardFeatures().ConfigureAwait(false); });
        }

        /// <summary>
        /// Expression-bodied, so each read of this property creates a new command instance.
        /// </summary>
        public ICommand RowSelectedCommand => new MvxAsyncCommand<FeatureRowViewModel>(async delegate (FeatureRowViewModel cell)
        {
            var feature = cell.FeatureInfo;
            if (!feature.IsAvailable)
            {
                string message = "";
                // When the feature carries messages, the text of the first non-empty one is shown;
                // with null or no messages the localized service-not-available text is used.
                if (feature.Messages != null && feature.Messages.Count() > 0)
                {
                    message = feature.Messages?.Where(x => !string.IsNullOrEmpty(x.Message)).First().Message;
                }
                else
                {
                    message = StringServices.LocalizedString("ServiceNotAvailableErrorMessage");
                }
                var body = new FeatureNotAvailableDialogParameters(null, message);
                await _navigationService.Navigate<FeatureNotAvailableDialogViewModel, FeatureNotAvailableDialogParameters>(body);
            }
            else
            {
                // OnSelected runs one of the async void handlers below, so this command finishes
                // without waiting for the navigation to complete.
                cell.OnSelected();
            }
        });

        /// <summary>
        /// Each handler here is async void because it is assigned to a row's OnSelected action when
        /// the rows are built.
        /// </summary>
        private async void ReportLostOrStolenTappedAsync()
        {
            await _navigationService.Navigate<ReviewLostStolenCardViewModel>();
        }

        private async void ReplaceCardTapped()
        {
            await _navigationService.Navigate<ReviewReplaceCardViewModel>();
        }

        private async void NewCardTappedAsync()
        {
            await _navigationService.Navigate<ReviewNewCardViewModel>();
        }

        private async void AtmRebateDisclaimerTappedAsync()
        {
            await _navigationService.Navigate<AtmRebateDialogViewModel>();
        }

        private async void ActivateCardTappedAsync()
        {
            //user is guest
            if (_sessionRepo.CurrentAccessLevel == AccessLevel.One)
            {
                // At this access level the user goes straight to card number entry, with no
                // authentication code or security question step.
                await _navigationService.Navigate<ActivateCardNumberViewModel>();
            }
            //can present as model
            else if (!_settingsService.GetValue<string>("2FA_Disabled", "0").Equals("Disabled"))
            {
                // Set on the static before navigating so the authentication screen opens modally
                // and, with ShowCardActivation, goes on to card activation.
                AuthenticationCodeViewModel.PresentAsModel = true;
                // ShowCardActivation tells the authentication screen to continue to card
                // activation after success; the second argument is passed empty.
                var parameters = new AuthenticationCodeParameters(CompletionAction.ShowCardActivation, string.Empty);
                await _navigationService.Navigate<AuthenticationCodeViewModel, AuthenticationCodeParameters>(parameters);
            }
            //security question
            else
            {
                // Reached only when the stored "2FA_Disabled" value equals "Disabled" exactly,
                // case-sensitive. A missing setting reads as "0" and takes the authentication code
                // route above.
                await _navigationService.Navigate<ActivateSecurityQuestionViewModel>();
            }
        }

        private async void TravelNotificationsTappedAsync()
        {
            await _navigationService.Navigate<ReviewTravelNotificationsViewModel>();
        }
    }
}
