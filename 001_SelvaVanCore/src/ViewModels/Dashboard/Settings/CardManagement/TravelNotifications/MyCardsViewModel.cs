/*
 * Builds the first step of a travel-notification workflow, in which the user picks the cards to
 * notify about. Initialize fetches the cards through the card management service and groups them
 * into one selectable section per joint-owner key. Each row tap goes through DoRowSelected, which
 * toggles the card in three parallel selections: the card list, the row view models and a
 * per-owner card map. DoNext then passes the card list and the owner map to the shared
 * TravelNotificationsContainer before moving to the dates step.
 */
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.Models.API.CardManagement;
using System.Windows.Input;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
    [Analytics("Travel Notifications - My Cards", "Travel Notifications")]
    public class MyCardsViewModel : WorkflowViewModel, ILoadableViewModel, IMultipleChoiceSectionViewModel<MyTravelCardsInfoViewModel>
    {
        /// <summary>
        /// Position of this screen in the workflow; it is divided by
        /// ReviewTravelNotificationsViewModel.TotalSteps to set both the initial and the current
        /// progress.
        /// </summary>
        private const int StepNumber = 1;
        private bool _isLoading;
        private ICardManagementService _cardManagementService;

        public override string HelpKey => "track_travel_help";

        private ObservableCollection<SectionViewModel<MyTravelCardsInfoViewModel>> _options = new ObservableCollection<SectionViewModel<MyTravelCardsInfoViewModel>>();
        private List<MyTravelCardsInfoViewModel> _travelCards = new List<MyTravelCardsInfoViewModel>();
        private List<CardInfo> _cardsList = new List<CardInfo>();
        /// <summary>
        /// Selected cards keyed by joint-owner key. A key exists only while at least one of its
        /// cards is selected.
        /// </summary>
        private Dictionary<string, List<CardInfo>> _jointOwnersCardsList = new Dictionary<string, List<CardInfo>>();
        public MyCardsViewModel(ICardManagementService service)
        {
            Title = StringServices.LocalizedString("nav_travelnotifications");
            Subheader = StringServices.LocalizedString("travelnotifications_mycards_sub");
            _cardManagementService = service;
            Header = StringServices.LocalizedString("cards_travel_header");
            this.InitialProgress = StepNumber / ReviewTravelNotificationsViewModel.TotalSteps;
        }

        public ICommand CloseViewCommand
        {
            get
            {
                // Each read of the property builds a new command; the command closes this view
                // model.
                return new MvxCommand(() => Close(this));
            }
        }

        public ObservableCollection<SectionViewModel<MyTravelCardsInfoViewModel>> Options
        {
            get
            {
                return _options;
            }
            set
            {
                SetProperty(ref _options, value, "Options");
            }
        }

        public ICommand CellSelectedCommand
        {
            get
            {
                // Each read builds a new command that passes the tapped row to DoRowSelected.
                return new MvxCommand<MyTravelCardsInfoViewModel>((vm) => DoRowSelected(vm));
            }
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            set
            {
                SetProperty(ref _isLoading, value, "IsLoading");
            }
        }

        /// <summary>
        /// Row view models currently selected, kept in step with CardsList. They are used to
        /// re-apply the selection to Options after every tap.
        /// </summary>
        public List<MyTravelCardsInfoViewModel> TravelCards
        {
            get
            {
                return _travelCards;
            }

            set
            {
                _travelCards = value;
            }
        }

        public List<CardInfo> CardsList
        {
            get => _cardsList;
            set => _cardsList = value;
        }

        public Dictionary<string, List<CardInfo>> JointOwnersCardsList
        {
            get => _jointOwnersCardsList;

            set => _jointOwnersCardsList = value;
        }

        #region ILoadableViewModel methods
        public override async Task Initialize()
        {
            await base.Initialize();

            CancelUserCommand.Hidden = true;

            // The call runs through the Load proxy with this view model registered as the loadable
            // target. A failed result skips the whole block, so Options stays as it was.
            var res = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                      .Call(_cardManagementService.GetCardsForTravelNotification);

            if (res.IsSuccess)
            {
                if (res.Value.Info.IsAvailable)
                {
                    // If any link in the chain is null, an empty key collection is used instead,
                    // so no sections are added. Options is not cleared first, so each call appends
                    // its sections to any that are already there.
                    foreach (var card in res?.Value?.Info?.JointOwners?.Keys ?? new Dictionary<string, List<CardInfo>>.KeyCollection(new Dictionary<string, List<CardInfo>>()))
                    {
                        var items = new ObservableCollection<MyTravelCardsInfoViewModel>();

                        foreach (var item in res?.Value?.Info?.JointOwners[card])
                        {
                            var title = StringServices.LocalizedString("name_card");
                            var roleLabel = string.Empty;

                            // Only the three listed card types get a role prefix. Any other type
                            // gets an empty prefix, so its row title starts with a space.
                            switch (item.CardType)
                            {
                                case CardInfoType.NonDefaultCard:
                                    roleLabel = StringServices.LocalizedString("name_alt");
                                    break;
                                case CardInfoType.AuthorizedSignerCard:
                                    roleLabel = StringServices.LocalizedString("travelnotifications_mycards_signer");
                                    break;
                                case CardInfoType.AuthorizedUserCard:
                                    roleLabel = StringServices.LocalizedString("travelnotifications_mycards_user");
                                    break;
                                default:
                                    roleLabel = "";
                                    break;
                            }

                            // For an authorized user card, the title is the user label, the card
                            // label and the last four digits of the card number, separated by
                            // spaces. The subtitle uses the share description when it is non-empty
                            // and the card description otherwise. It adds "ID: " and the share ID
                            // only when a share ID is present.
                            items.Add(new MyTravelCardsInfoViewModel(res.Value.Info, item, $"{roleLabel} {title} {item.CardNumber.LastFour()}", $"{(string.IsNullOrEmpty(item.ShareDescription) ? item.CardDescription : item.ShareDescription)} {(!string.IsNullOrEmpty(item.ShareID) ? $"ID: {item.ShareID} " : string.Empty)} "));
                        }

                        // The section title is the localized string looked up with the owner key
                        // itself.
                        Options.Add(new SectionViewModel<MyTravelCardsInfoViewModel>(items, StringServices.LocalizedString(card), this));
                    }
                }
                else
                {
                    // Set header and subheader to empty string when the feature is not available
                    Header = string.Empty;
                    Subheader = string.Empty;
                    await NavigateTo<FeatureNotAvailableDialogViewModel>();
                }
            }
        }
        #endregion

        #region Internals
        protected virtual void DoRowSelected(MyTravelCardsInfoViewModel vm)
        {
            // The command starts out enabled and is switched off again below when the toggle
            // leaves CardsList empty. It therefore ends up enabled exactly when at least one card
            // is selected.
            CompleteUserCommand.Enabled = true;

            // Contains and Remove rely on CardInfo equality, so tapping a selected card a second
            // time deselects it.
            if (!CardsList.Contains(vm.CardsInfo))
            {
                CardsList.Add(vm.CardsInfo);
            }
            else
            {
                CardsList.Remove(vm.CardsInfo);
            }

            if (CardsList.Count == 0)
            {
                CompleteUserCommand.Enabled = false;
            }

            if (!TravelCards.Contains(vm))
            {
                TravelCards.Add(vm);
            }
            else
            {
                TravelCards.Remove(vm);
            }

            // Finds every owner key whose list holds a card equal to the tapped one and toggles
            // that card under the key. It creates the key's list on the first add and drops the
            // key when its last card is removed.
            foreach (var key in vm?.TravelNotificationInfo?.JointOwners?.Keys ?? new Dictionary<string, List<CardInfo>>.KeyCollection(new Dictionary<string, List<CardInfo>>()))
            {

                foreach (var card in vm.TravelNotificationInfo.JointOwners[key])
                {
                    if (vm.CardsInfo.Equals(card))
                    {
                        if (!JointOwnersCardsList.ContainsKey(key))
                        {
                            List<CardInfo> list = new List<CardInfo>
                            {
                                card
                            };
                            JointOwnersCardsList.Add(key, list);
                        }
                        else
                        {
                            if (!JointOwnersCardsList[key].Contains(card))
                            {
                                JointOwnersCardsList[key].Add(card);
                            }
                            else
                            {
                                JointOwnersCardsList[key].Remove(card);
                                if (JointOwnersCardsList[key].Count == 0)
                                {
                                    JointOwnersCardsList.Remove(key);
                                }
                            }
                        }
                    }
                }
            }
            Progress = StepNumber / ReviewTravelNotificationsViewModel.TotalSteps;

            // The visible selection is rebuilt from TravelCards rather than trusted from the tap,
            // so the UI always mirrors the toggled state.
            Options.DeselectAll();
            Options.SelectItems(TravelCards);
        }

        protected override async Task DoNext()
        {
            // These are the same list and dictionary instances held here, not copies, so the
            // container sees any later changes made through this view model.
            TravelNotificationsContainer.Current.MyCards = CardsList;
            TravelNotificationsContainer.Current.JointOwnersCards = JointOwnersCardsList;
            await NavigateTo<TravelDatesViewModel>(HintNext);
        }
        #endregion
    }
}
