/*
 * Builds the review screen of a travel notification workflow and submits the finished request.
 * Once Initialize has run, messages published by the step screens (cards, dates, destinations,
 * comments) are received by the On…Message handlers, which turn each payload into a row view model
 * and insert or replace it in the inherited ReviewItems list. Row positions are found at run time
 * with FindRowTypeIndex rather than fixed, except for the card rows, which start at index 0.
 * Tapping a row runs its OnSelected action, which navigates back to the matching step screen.
 * Submitting reads the shared TravelNotificationsContainer.Current, not the rows, posts it through
 * the card management service, and then shows a success screen and closes this one.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Table;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Services;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services.API.CardManagement;
using System.Text;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Messages;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
    [Analytics("Travel Notifications - Review", "Travel Notifications")]
    public class ReviewTravelNotificationsViewModel : WorkflowReviewViewModel
    {
        readonly ICardManagementService _cardManagementService;
        private readonly ICardManagementRepository _cardManagementRepo;
        private readonly WorkflowContainerToken _containerToken;

        public override string HelpKey => "TravelNotifications";

        public MvxAsyncCommand ShowTravelNotificationsCommand { get; private set; }

        /// <summary>
        /// Casting MyCards to int gives 0, the index where OnMyCardsMessage starts inserting card
        /// rows.
        /// </summary>
        public enum RowType
        {
            MyCards,
            DepartureReturnDate,
            Destinations,
            Comments
        }

        public interface INameValueRowViewModel : IMvxNotifyPropertyChanged
        {
            string Name { get; }
            string Value { get; }
        }

        /// <summary>
        /// Carries the selected cards grouped by a string key; OnMyCardsMessage makes one review
        /// row per key.
        /// </summary>
        public class MyCardsMessage : AldevoMessage<Dictionary<string, List<CardInfo>>>
        {
            public Dictionary<string, List<CardInfo>> MyCards => MessageObject;

            public MyCardsMessage(object sender, Dictionary<string, List<CardInfo>> myCards)
                : base(sender, myCards)
            { }
        }

        public readonly static int TotalSteps = 4;

        /// <summary>
        /// Bundles both travel dates so DepartureReturnDateMessage can carry them as a single
        /// payload.
        /// </summary>
        public struct DepartureReturnDatePayload
        {
            public readonly DateTime DepartureDate;
            public readonly DateTime ReturnDate;

            public DepartureReturnDatePayload(DateTime departureDate, DateTime returnDate)
            {
                DepartureDate = departureDate;
                ReturnDate = returnDate;
            }
        }

        public class DepartureReturnDateMessage : AldevoMessage<DepartureReturnDatePayload>
        {
            public DateTime DepartureDate => MessageObject.DepartureDate;
            public DateTime ReturnDate => MessageObject.ReturnDate;

            public DepartureReturnDateMessage(object sender, DateTime departureDate, DateTime returnDate)
                : base(sender, new DepartureReturnDatePayload(departureDate, returnDate))
            { }
        }

        public class DestinationsMessage : AldevoMessage<string>
        {
            public string Destinations => MessageObject;

            public DestinationsMessage(object sender, string destinations)
                : base(sender, destinations)
            { }
        }

        public class CommentsMessage : AldevoMessage<string>
        {
            public string Comments => MessageObject;

            public CommentsMessage(object sender, string comments)
                : base(sender, comments)
            { }
        }

        /// <summary>
        /// Review row that shows departure and return dates as formatted strings; both strings are
        /// fixed in the constructor and can only change by building a new row.
        /// </summary>
        public class TravelDateRowViewModel : RowViewModel, ITravelNotificationsDateViewModel
        {
            string _departureDate;
            public string DepartureDate
            {
                get { return _departureDate; }
                private set { SetProperty(ref _departureDate, value, nameof(DepartureDate)); }
            }

            string _returnDate;
            public string ReturnDate
            {
                get { return _returnDate; }
                private set { SetProperty(ref _returnDate, value, nameof(ReturnDate)); }
            }

            string _departureTitle;
            public string DepartureTitle
            {
                get { return _departureTitle; }
                // This setter and ReturnTitle's assign the field directly, so no property change
                // is raised for them.
                set { _departureTitle = value; }
            }

            string _returnTitle;
            public string ReturnTitle
            {
                get { return _returnTitle; }
                set { _returnTitle = value; }
            }

            public TravelDateRowViewModel(Action onSelected, DateTime departureDate, DateTime returnDate) : base(onSelected, enabled:true, selected:false)
            {
                DepartureDate = FormatDate(departureDate);
                ReturnDate = FormatDate(returnDate);

                DepartureTitle = "StringDepartureDate".LocalizedString();
                ReturnTitle = "StringReturnDate".LocalizedString();
            }

            /// <summary>
            /// Produces an abbreviated month and a two-digit day, then the shared transaction date
            /// separator padded with spaces, then the abbreviated weekday, using the current
            /// culture's names.
            /// </summary>
            private string FormatDate(DateTime date)
            {
                return date.ToString("MMM dd") + " " + AccountMessageFormationHelper.TransactionDateSeparator + " " + date.ToString("ddd");
            }
        }

        /// <summary>
        /// Name/value row listing one group of cards; Name holds the group key followed by a colon
        /// and Value holds the joined card descriptions.
        /// </summary>
        public class MyCardsRowViewModel : NameValueRowViewModel, INameValueRowViewModel
        {
            string _data;
            public string Data
            {
                get { return _data; }
                set
                {
                    // Copying into Value keeps what the base row shows in step with Data.
                    SetProperty(ref _data, value, nameof(Data));
                    Value = _data;
                }
            }

            /// <summary>
            /// The base receives Image.None; the disclosure image and the enabled flag are applied
            /// afterwards.
            /// </summary>
            public MyCardsRowViewModel(Action onSelected, string name, string myCards, bool isEnabled) : base(onSelected, name, myCards, true, Image.None)
            {
                Data = myCards;
                Image = Image.Disclosure;
                Enabled = isEnabled;
            }
        }

        public class DestinationsRowViewModel : NameValueRowViewModel, INameValueRowViewModel
        {
            string _data;
            public string Data
            {
                get { return _data; }
                set
                {
                    SetProperty(ref _data, value, nameof(Data));
                    Value = _data;
                }
            }

            /// <summary>
            /// The row name is always the localized destinations label, so only the value changes
            /// between messages.
            /// </summary>
            public DestinationsRowViewModel(Action onSelected, string destinations, bool isEnabled) : base(onSelected, "StringDestinations".LocalizedString(), destinations, true, Image.None)
            {
                Data = destinations;
                Image = Image.Disclosure;
                Enabled = isEnabled;
            }
        }

        public class CommentsRowViewModel : NameValueRowViewModel, INameValueRowViewModel
        {
            string _data;
            public string Data
            {
                get { return _data; }
                set
                {
                    SetProperty(ref _data, value, nameof(Data));
                    Value = _data;
                }
            }

            /// <summary>
            /// Built the same way as the destinations row, with the localized comments label as its
            /// name.
            /// </summary>
            public CommentsRowViewModel(Action onSelected, string comments, bool isEnabled) : base(onSelected, "StringComments".LocalizedString(), comments, true, Image.None)
            {
                Data = comments;
                Image = Image.Disclosure;
                Enabled = isEnabled;
            }
        }

        public ReviewTravelNotificationsViewModel(ICardManagementService cardManagementService, ICardManagementRepository cardManagementRepo)
        {
            _cardManagementService = cardManagementService;

            // The token is kept for as long as this view model lives; the handlers and the submit
            // step later work through TravelNotificationsContainer.Current.
            _containerToken = TravelNotificationsContainer.Create();

            Title = "StringTravelNotification".LocalizedString();

            ReviewLandingHeader = "StringNewTravelNotification".LocalizedString();
            Header = ReviewLandingHeader;

            ReviewTitle = "StringUpcomingTravelDetails".LocalizedString();

            ReviewLandingDetail = "StringUpcomingTravelDetails".LocalizedString();
            Subheader = ReviewLandingDetail;

            // Submit runs DoCompleteTravelNotifications, which turns this command's Enabled flag
            // off and on around the network call.
            CompleteReviewUserCommand = new AsyncUserCommand(() => DoCompleteTravelNotifications(), "StringSubmit", true, true);

            _cardManagementRepo = cardManagementRepo;

            ShowTravelNotificationsCommand = new MvxAsyncCommand(() => ShowTravelNotifications());
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The tokens are held in Subscriptions because the MvvmCross messenger subscribes
            // weakly by default and drops a handler once its token is collected.
            Subscriptions = new List<MvxSubscriptionToken>
                                {
                                    Messenger.Subscribe<MyCardsMessage>(OnMyCardsMessage),
                                    Messenger.Subscribe<DepartureReturnDateMessage>(OnDepartureReturnDateMessage),
                                    Messenger.Subscribe<DestinationsMessage>(OnDestinationsMessage),
                                    Messenger.Subscribe<CommentsMessage>(OnCommentsMessage)
                                };
        }

        private async Task ShowTravelNotifications()
        {
            await _navigationService.Navigate<MyCardsViewModel>();
        }

        /// <summary>
        /// Card rows take the first positions: the first key goes to index 0, the next to 1, and so
        /// on, replacing a card row already at that index or inserting a new one there. Each key's
        /// cards are joined as "&lt;network&gt; &lt;card label&gt; &lt;last four digits&gt; -
        /// &lt;description&gt;, #&lt;share id&gt;; ". The share description is used when it is set,
        /// otherwise the card description. The "#" part is empty when there is no share id. A key
        /// with no cards shows FormStrings.Optional.
        /// </summary>
        protected void OnMyCardsMessage(MyCardsMessage myCards)
        {
            // Passes 1 to the base ClearReview before the card rows are rebuilt.
            this.ClearReview(1);
            var index = (int)RowType.MyCards;
            StringBuilder myCardsString = new StringBuilder();
            foreach (var request in myCards.MyCards.Keys)
            {
                var myCardsTitle = $"{request}:";
                var cards = myCards.MyCards[request];
                // The builder is reused for every key, so it is emptied here to keep each row to
                // its own cards only.
                myCardsString.Clear();
                foreach (var card in cards)
                {
                    var cardType = "StringCard".LocalizedString();
                    // Only MasterCardDebitCard gets the Master label; every other card type is
                    // labelled Visa.
                    var cardPrefix = (card.CardType == Models.API.CardManagement.CardInfoType.MasterCardDebitCard) ? "StringMaster".LocalizedString() : "StringVisa".LocalizedString();
                    string cardString = $"{cardPrefix} {cardType} {card.CardNumber.LastFour()} - {(string.IsNullOrEmpty(card.ShareDescription)?card.CardDescription:card.ShareDescription)}, {(!string.IsNullOrEmpty(card.ShareID)?$"#{card.ShareID}":string.Empty)}; ";
                    myCardsString.Append(cardString);
                }
                var myCardRow = new MyCardsRowViewModel(() => OnMyCardsSelected(), myCardsTitle, string.IsNullOrWhiteSpace(myCardsString.ToString())? FormStrings.Optional: myCardsString.ToString().TrimEnd('\n'), true);
                if (ReviewItems.IsTypeAtIndex(typeof(MyCardsRowViewModel), index))
                {
                    ReviewItems.AddOrUpdateValue(myCardRow, index);
                }
                else
                {
                    ReviewItems.Insert(index, myCardRow);
                }
                index++;
            }
        }

        /// <summary>
        /// Reuses the position of an existing destinations row, or appends a new row at the end
        /// when FindRowTypeIndex finds none. A blank value is shown as FormStrings.Optional.
        /// </summary>
        protected void OnDestinationsMessage(DestinationsMessage destinations)
        {
            var index = FindRowTypeIndex(typeof(DestinationsRowViewModel));
            var destinationsRow = new DestinationsRowViewModel(() => OnDestinationsSelected(),
                                                               string.IsNullOrWhiteSpace(destinations.Destinations) ? FormStrings.Optional : destinations.Destinations, true);
            if (ReviewItems.IsTypeAtIndex(typeof(DestinationsRowViewModel), index))
            {
                ReviewItems.AddOrUpdateValue(destinationsRow, index);
            }
            else
            {
                ReviewItems.Insert(index, destinationsRow);
            }

            // The submitted request reads Comments from the container, so any comments entered
            // before this new destinations value are sent empty unless a comments message sets
            // them again.
            TravelNotificationsContainer.Current.Comments = "";
        }

        /// <summary>
        /// Scans the whole list and returns the last position holding rowType. If that position is
        /// 0, whether because nothing matched or because the only match is at 0, the item count is
        /// returned as an append position. A null list gives 0. Example: with five items and a
        /// match only at 3, the result is 3; with no match, it is 5.
        /// </summary>
        private int FindRowTypeIndex(Type rowType)
        {
            var index = 0;

            if (ReviewItems == null)
            {
                return 0;
            }

            if(ReviewItems.Count() > 0)
            {
                var position = 0;
                while (position < ReviewItems.Count())
                {
                    if (ReviewItems.IsTypeAtIndex(rowType, position))
                    {
                        index = position;
                    }
                    position++;
                }

                if(index == 0)
                {
                    index = ReviewItems.Count();
                }
            }
            return index;
        }

        /// <summary>
        /// If the comments row sits before the destinations row, the two rows swap places so
        /// comments follows destinations, and the comments row is then updated at its new position.
        /// Example: with five items, comments at 2 and destinations at 3, the rows swap and
        /// commentsIndex becomes 3. The bounds checks keep the indexer inside the list when either
        /// search returns the append position.
        /// </summary>
        protected void OnCommentsMessage(CommentsMessage comments)
        {
            var destinationsIndex = FindRowTypeIndex(typeof(DestinationsRowViewModel));
            var commentsIndex = FindRowTypeIndex(typeof(CommentsRowViewModel));
            if (commentsIndex > 0 && destinationsIndex > 0 && commentsIndex < ReviewItems.Count && destinationsIndex < ReviewItems.Count && commentsIndex < destinationsIndex)
            {
                var oldType = ReviewItems[commentsIndex];
                var newType = ReviewItems[destinationsIndex];
                ReviewItems[commentsIndex] = newType;
                ReviewItems[destinationsIndex] = oldType;
                commentsIndex = destinationsIndex;
            }

            var commentsRow = new CommentsRowViewModel(() => OnCommentsSelected(), string.IsNullOrWhiteSpace(comments.Comments) ? FormStrings.Optional : comments.Comments, true);
            if (ReviewItems.IsTypeAtIndex(typeof(CommentsRowViewModel), commentsIndex))
            {
                ReviewItems.AddOrUpdateValue(commentsRow, commentsIndex);
            }
            else
            {
                ReviewItems.Insert(commentsIndex, commentsRow);
            }
        }

        /// <summary>
        /// Nothing happens unless both dates are set; DateTime.MinValue counts as not set. The row
        /// always goes through AddOrUpdateValue at the found index, even when FindRowTypeIndex
        /// returns the append position.
        /// </summary>
        protected void OnDepartureReturnDateMessage(DepartureReturnDateMessage departureReturnDateMessage)
        {
            var index = FindRowTypeIndex(typeof(TravelDateRowViewModel));
            if (departureReturnDateMessage.DepartureDate != DateTime.MinValue && departureReturnDateMessage.ReturnDate != DateTime.MinValue)
            {
                ReviewItems.AddOrUpdateValue(new TravelDateRowViewModel(() => OnDepartureReturnDateSelected(), departureReturnDateMessage.DepartureDate, departureReturnDateMessage.ReturnDate), index);
            }
        }

        /// <summary>
        /// Row tap handler: calls ClearReview with 1, the same argument the card message handler
        /// uses, and then reopens card selection.
        /// </summary>
        protected async void OnMyCardsSelected()
        {
            ClearReview(1);
            await _navigationService.Navigate<MyCardsViewModel>();
        }

        protected async void OnDepartureReturnDateSelected()
        {
            // The argument is the position just after the current date row.
            ClearReview(FindRowTypeIndex(typeof(TravelDateRowViewModel)) + 1);
            await _navigationService.Navigate<TravelDatesViewModel>();
        }

        private async void OnDestinationsSelected()
        {
            // The argument is the position just after the current destinations row, and
            // destinations selection then reopens.
            ClearReview(FindRowTypeIndex(typeof(DestinationsRowViewModel)) + 1);
            await _navigationService.Navigate<TravelDestinationsViewModel>();
        }

        /// <summary>
        /// Unlike the other row handlers, this one calls ClearReview with nothing before
        /// navigating.
        /// </summary>
        private async void OnCommentsSelected()
        {
            await _navigationService.Navigate<TravelCommentsViewModel>();
        }

        /// <summary>
        /// Builds the request only from the shared container, so edits that only reached the rows
        /// are not sent. Disabling the command stops a second submit while the post is running. The
        /// load options tie this view model's loadable state to the call. On success the handler
        /// sends two analytics calls, shows the success screen with the localized message and 10,
        /// and then closes this view model. The awaits after the success screen use
        /// ConfigureAwait(false), so Close may resume off the calling context. On failure the
        /// button is enabled again so the user can retry.
        /// </summary>
        protected async Task DoCompleteTravelNotifications()
        {
            var container = TravelNotificationsContainer.Current;

            var request = new Request()
            {
                TravelNotificationInfo = new TravelNotificationInfo()
                {
                    Cards = container.MyCards,
                    JointOwners = container.JointOwnersCards,
                    DepartureDate = container.DepartureDate,
                    ReturnDate = container.ReturnDate,
                    Destinations = container.Destinations,
                    Comments = container.Comments
                }
            };

            CompleteReviewUserCommand.Enabled = false;
            Result<Response> result = await Load.Post(request)
                                                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                                .Call<Response>(_cardManagementService.SubmitTravelNotification);

            if (result.IsSuccess)
            {
                _analyticsService.SendEvent(Constants.AnalyticsKeys.TravelNotificationsAction, Constants.AnalyticsKeys.TravelNotificationsAction);
                _analyticsService.SendScreenName(Constants.AnalyticsKeys.TravelNotificationsSuccessScreenName, Constants.AnalyticsKeys.TravelNotificationsAction);

                var args = new SuccessParameters("StringTravelNotificationSubmittedSuccess".LocalizedString(), 10);
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(args).ConfigureAwait(false);
                await _navigationService.Close(this).ConfigureAwait(false);
            }
            else
            {
                CompleteReviewUserCommand.Enabled = true;
            }
        }

        /// <summary>
        /// Each read of this property builds a new command; the command runs the tapped row's
        /// OnSelected action, and rows without an action are ignored.
        /// </summary>
        public override System.Windows.Input.ICommand RowSelectedCommand => new MvxCommand<RowViewModel>(lt =>
                                                                                                {
                                                                                                    if (lt.OnSelected == null)
                                                                                                        return;
                                                                                                    lt.OnSelected();
                                                                                                });
    }
}
