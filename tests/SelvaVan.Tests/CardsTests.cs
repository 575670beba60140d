/*
 * Drives the card management flows against the shared bank server: activation, lost or stolen
 * reports, replacement, new cards, travel notifications and the ATM rebate. Each flow signs in and
 * opens card management from the settings list. It then acts on a screen and waits for the next
 * one with Next. At the end it checks jdoe's Card objects, share balance or travel notifications
 * at the server, which are the same instances read before the flow. The server is shared with
 * other tests, so cards are chosen at run time by kind and status rather than by fixed numbers.
 * One test clears the member's addresses and puts them back in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.BankServer;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Login;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>Card management (activate, lost or stolen, replace, new card, travel notifications, ATM rebate, credit card payment).</summary>
    [Collection(BankServerCollection.Name)]
    public class CardsTests : AppTest
    {
        /// <summary>
        /// xUnit supplies the collection's shared fixture, which is passed on to AppTest.
        /// </summary>
        public CardsTests(BankServerFixture server) : base(server) { }

        /// <summary>Signs the seeded member in and opens card management as the settings row does.</summary>
        CardManagementViewModel OpenCardManagement()
        {
            SignInToDashboard();
            SettingsListViewModel settings = null;
            // The settings list is the last SettingsListViewModel among the screens, and its rows
            // must have loaded before one is tapped.
            WaitFor(() => (settings = Screens.OfType<SettingsListViewModel>().LastOrDefault()) != null && settings.Rows.Count > 0, "the settings list");
            Run(settings.RowSelectedCommand, settings.Rows.OfType<SettingsListViewModel.CardManagementRowViewModel>().Single());
            CardManagementViewModel cards = null;
            // Card management counts as open only once its rows are loaded.
            WaitFor(() => (cards = Shown<CardManagementViewModel>()) != null && cards.Rows.Count > 0, "the card management rows");
            return cards;
        }

        /// <summary>Waits until a <typeparamref name="T"/> other than <paramref name="before"/> has been shown; returns it.</summary>
        T Next<T>(T before = null) where T : class
        {
            // Unlike the bill pay helper, this one performs no action; the caller acts first. When
            // before is null, any T that is shown satisfies the wait, including one that was
            // already on display.
            WaitFor(() => Shown<T>() != null && Shown<T>() != before, typeof(T).Name);
            return Shown<T>();
        }

        State Bank => (State)Server.Server.Services.GetService(typeof(State));
        /// <summary>
        /// Each access looks jdoe up again at the server.
        /// </summary>
        Member Jdoe => Bank.FindMember("jdoe");

        /// <summary>Taps the feature row whose view model is <typeparamref name="TRow"/>.</summary>
        void Tap<TRow>(CardManagementViewModel cards) where TRow : FeatureRowViewModel =>
            Run(cards.RowSelectedCommand, cards.Rows.OfType<TRow>().Single());

        /// <summary>Taps the activate row and passes the one-time code it asks for; returns the card number screen.</summary>
        ActivateCardNumberViewModel OpenActivateCardNumber()
        {
            var cards = OpenCardManagement();
            // The code screen from sign-in is captured so that the code screen raised by
            // activation is recognised as a new one.
            var signInCode = Shown<AuthenticationCodeViewModel>();
            Tap<ActivateCardRowViewModel>(cards);
            // The type of Next is inferred from signInCode, and the code is passed as the
            // command's parameter.
            Run(Next(signInCode).ValidateCodeCommand, "123456");
            return Next<ActivateCardNumberViewModel>();
        }

        [Fact]
        public void ActivatingACardMakesItActiveAtTheServer()
        {
            // The first inactive card at the server provides a number the activation accepts.
            var card = Jdoe.Cards.First(k => k.Status == "INACTIVE");
            var number = OpenActivateCardNumber();
            number.Value = card.CardNumber;
            Assert.True(number.CompleteUserCommand.Enabled);
            Run(number.CompleteUserCommand);
            Next<ActivateCompleteViewModel>();
            // The same Card instance is checked, so its status is read straight from the server's
            // data.
            Assert.Equal("ACTIVE", card.Status);
            // A debit card is used with a PIN: the call to set one is offered.
            Next<NeedAPINViewModel>();
        }

        /// <summary>Card management's lost or stolen row: the card chosen, the warning passed.</summary>
        void ReportLostOrStolen(Card card)
        {
            Tap<ReportLostStolenCardRowViewModel>(OpenCardManagement());
            var choose = Next<ChooseLostStolenCardViewModel>();
            WaitFor(() => choose.Options.Count > 0, "the cards");
            // The card is matched by number among the options offered.
            Run(choose.CellSelectedCommand, choose.Options.Single(o => o.CardInfo.CardNumber == card.CardNumber));
            Run(choose.CompleteUserCommand);
            // The warning shown after the card choice is passed without any input.
            Run(Next<WarningViewModel>().CompleteUserCommand);
        }

        /// <summary>The report's review submitted: the success screen.</summary>
        void SubmitLostStolenReview()
        {
            // The flow has already reached this screen, so Shown is used instead of waiting.
            Run(Shown<ReviewLostStolenCardViewModel>().CompleteReviewUserCommand);
            Next<SuccessViewModel>();
        }

        [Fact]
        public void ReportingADebitCardLostBlocksItAndOrdersTheReplacement()
        {
            var card = Jdoe.Cards.First(k => k.Kind == "Debit" && k.Status == "ACTIVE");
            // The card count and balance are taken beforehand so the new card and the fee can be
            // measured.
            var before = Jdoe.Cards.Count;
            var checking = Jdoe.FindShare("S10");
            var balance = checking.AvailableBalance;
            ReportLostOrStolen(card);
            var reason = Next<ChooseReasonViewModel>();
            // Answering yes for this debit card leads straight to the delivery options.
            Run(reason.YesUserCommand);
            Run(reason.CompleteUserCommand);
            var delivery = Next<LostStolenDeliveryViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            // The first section mixes item types; OfType keeps only the delivery options before
            // EXPRESS is picked.
            Run(delivery.CellSelectedCommand, delivery.Options[0].Items.OfType<DeliveryOptionViewModel>().First(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS));
            Run(delivery.CompleteUserCommand);
            // Express delivery is paid from an account the member picks.
            var funds = Next<LostStolenAddFundsViewModel>();
            WaitFor(() => funds.Options.Count > 0, "the accounts");
            // The fee is paid from S10, the same share whose balance is checked.
            Run(funds.CellSelectedCommand, funds.Options[0].Items.OfType<TransferAccountInfoViewModel>().Single(o => o.TransferAccountInfo.AccountId == "S10"));
            Run(funds.CompleteUserCommand);
            SubmitLostStolenReview();
            Assert.Equal("LOST", card.Status);
            Assert.Equal(before + 1, Jdoe.Cards.Count);
            // Express costs 25: a balance of 1,000.00, for example, must fall to 975.00.
            Assert.Equal(balance - 25m, checking.AvailableBalance);
        }

        [Fact]
        public void TheFeeOfExpressDeliveryLeavesTheReviewWhenTheMemberChoosesNoNewCard()
        {
            // With no address on file, express delivery asks for an account to pay its fee.
            var addresses = Jdoe.Personal.Addresses;
            // The addresses are cleared for this flow and restored in finally, so the shared
            // member is left as it was.
            Jdoe.Personal.Addresses = null;
            try
            {
                ReportLostOrStolen(Jdoe.Cards.First(k => k.Kind == "Debit" && k.Status == "ACTIVE"));
                var reason = Next<ChooseReasonViewModel>();
                Run(reason.YesUserCommand);
                Run(reason.CompleteUserCommand);
                var delivery = Next<LostStolenDeliveryViewModel>();
                WaitFor(() => delivery.Options.Count > 0, "the delivery options");
                // EXPRESS is chosen first and NONEWCARD second. The later choice is the one in
                // force, so the screen must carry no fee transfer row.
                foreach (var type in new[] { DeliveryOptsShippingType.EXPRESS, DeliveryOptsShippingType.NONEWCARD })
                    Run(delivery.CellSelectedCommand, delivery.Options[0].Items.OfType<DeliveryOptionViewModel>().First(o => o.ShippingInfo.ShippingType == type));
                Run(delivery.CompleteUserCommand);
                Assert.Empty(Next<ReviewLostStolenCardViewModel>().ReviewItems.OfType<TransferRowViewModel>());
            }
            finally { Jdoe.Personal.Addresses = addresses; }
        }

        /// <summary>
        /// The test runs once with the PIN compromised and once without.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AStolenCreditCardIsReportedWithItsLocationStateAndPin(bool pinCompromised)
        {
            // The card, or the replacement of one reported before.
            var card = Jdoe.Cards.Last(k => k.Kind == "Credit" && (k.Status == "ACTIVE" || k.Status == "INACTIVE"));
            ReportLostOrStolen(card);
            var fraud = Next<PossibleFraudViewModel>();
            // No to possible fraud, then No to the reason, leads to the location question.
            Run(fraud.NoUserCommand);
            Run(fraud.CompleteUserCommand);
            var reason = Next<ChooseReasonViewModel>();
            Run(reason.NoUserCommand);
            Run(reason.CompleteUserCommand);
            var location = Next<ChooseLocationViewModel>();
            WaitFor(() => location.Options.Count > 0, "the locations");
            // The first location is the one that appears as HOME in LossLocation.
            Run(location.CellSelectedCommand, location.Options.First());
            Run(location.CompleteUserCommand);
            var country = Next<ChooseCountryViewModel>();
            WaitFor(() => !country.IsLoading, "the countries");
            // Typing narrows the list; the US option is then chosen by its value.
            country.Value = "United";
            Run(country.CellSelectedCommand, country.Options.Single(o => o.Value == "US"));
            Run(country.CompleteUserCommand);
            var state = Next<ChooseStateViewModel>();
            WaitFor(() => !state.IsLoading, "the states");
            // Ill narrows the list to the option with value IL.
            state.Value = "Ill";
            Run(state.CellSelectedCommand, state.Options.Single(o => o.Value == "IL"));
            Run(state.CompleteUserCommand);
            var pin = Next<PINCompromisedViewModel>();
            // A compromised PIN skips the delivery step; otherwise standard delivery is chosen.
            Run(pinCompromised ? pin.YesUserCommand : pin.NoUserCommand);
            Run(pin.CompleteUserCommand);
            if (!pinCompromised)
            {
                var delivery = Next<LostStolenDeliveryViewModel>();
                WaitFor(() => delivery.Options.Count > 0, "the delivery options");
                Run(delivery.CellSelectedCommand, delivery.Options[0].Items.OfType<DeliveryOptionViewModel>().First(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.STANDARD));
                Run(delivery.CompleteUserCommand);
            }
            SubmitLostStolenReview();
            Assert.Equal("STOLEN", card.Status);
            // LossLocation joins the location, state and country.
            Assert.Equal("HOME, IL, US", card.LossLocation);
        }

        [Fact]
        public void ReplacingADebitCardForTheOtherHolderClosesItAndIssuesTheNewCard()
        {
            // The last active debit card is chosen, so it differs from the one that First picks in
            // the lost report.
            var card = Jdoe.Cards.Last(k => k.Kind == "Debit" && k.Status == "ACTIVE");
            Tap<SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.ReplaceCardRowViewModel>(OpenCardManagement());
            var choose = Next<ChooseCardToReplaceViewModel>();
            WaitFor(() => choose.Options.Count > 0, "the cards");
            Run(choose.CellSelectedCommand, choose.Options.Single(o => o.CardInfo.CardNumber == card.CardNumber));
            Run(choose.CompleteUserCommand);
            var reason = Next<LostOrStolenViewModel>();
            Run(reason.YesUserCommand);
            Run(reason.CompleteUserCommand);
            var ssn = Next<LastFourDigitsSSNViewModel>();
            // Four digits enable Complete.
            ssn.Value = "1234";
            Assert.True(ssn.CompleteUserCommand.Enabled);
            Run(ssn.CompleteUserCommand);
            var member = Next<ChooseMemberViewModel>();
            // JOHN ROE is the other holder, the name the new card must carry.
            Run(member.CellSelectedCommand, member.Options.Single(o => o.Member.Name == "JOHN ROE"));
            Run(member.CompleteUserCommand);
            var delivery = Next<ChooseDeliveryOptionViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            Run(delivery.CellSelectedCommand, delivery.Options.Single(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.STANDARD));
            Run(delivery.CompleteUserCommand);
            var review = Shown<ReviewReplaceCardViewModel>();
            // The screen must show a member name row for the chosen holder.
            Assert.Contains(review.ReviewItems, r => r is MemberNameRowViewModel);
            Run(review.CompleteReviewUserCommand);
            Next<SuccessViewModel>();
            Assert.Equal("CLOSED", card.Status);
            // The newest card at the server is the replacement, and it carries JOHN ROE's name.
            Assert.Equal("JOHN ROE", Jdoe.Cards.Last().NameOnCard);
        }

        [Fact]
        public void OrderingANewCardIssuesItWithTheChosenNameAndDesignAndChargesExpressDelivery()
        {
            var checking = Jdoe.FindShare("S10");
            var balance = checking.AvailableBalance;
            Tap<SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.NewCardRowViewModel>(OpenCardManagement());
            var account = Next<ChooseNewCardAccountViewModel>();
            WaitFor(() => account.Options.Count > 0, "the accounts");
            // Single requires that exactly one account is offered.
            Run(account.CellSelectedCommand, account.Options.Single());
            Run(account.CompleteUserCommand);
            var member = Next<ChooseNewCardMemberViewModel>();
            Run(member.CellSelectedCommand, member.Options.Single(o => o.Member.Name == "JOHN ROE"));
            Run(member.CompleteUserCommand);
            var image = Next<ChooseCardImageViewModel>();
            WaitFor(() => image.Options.Count > 0, "the card designs");
            // The design is matched by description; the issued card's description must begin with
            // it.
            Run(image.CellSelectedCommand, image.Options.Single(o => o.CardInfo.CardDescription == "Visa Debit Riverside"));
            Run(image.CompleteUserCommand);
            var delivery = Next<ChooseDeliveryNewCardViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            Run(delivery.CellSelectedCommand, delivery.Options.Single(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS));
            Run(delivery.CompleteUserCommand);
            // The disclaimer is passed without any input.
            Run(Next<ATMCardDisclaimerViewModel>().CompleteUserCommand);
            var review = Shown<ReviewNewCardViewModel>();
            Run(review.CompleteReviewUserCommand);
            Next<SuccessViewModel>();
            var issued = Jdoe.Cards.Last();
            // A new card is issued inactive and records its express delivery.
            Assert.Equal(("JOHN ROE", "INACTIVE", "EXPRESS"), (issued.NameOnCard, issued.Status, issued.DeliveryOptionType));
            Assert.StartsWith("Visa Debit Riverside", issued.CardDescription);
            // Express delivery costs 25, taken from S10.
            Assert.Equal(balance - 25m, checking.AvailableBalance);
        }

        [Fact]
        public void ATravelNotificationIsSavedWithItsCardsDatesDestinationsAndComments()
        {
            var card = Jdoe.Cards.First(k => k.Kind == "Credit" && k.Status == "ACTIVE");
            Tap<TravelNotificationsRowViewModel>(OpenCardManagement());
            var cards = Next<MyCardsViewModel>();
            WaitFor(() => cards.Options.Count > 0, "the cards");
            // The cards are grouped in sections, so the items are flattened before the card is
            // matched by number.
            Run(cards.CellSelectedCommand, cards.Options.SelectMany(s => s.Items).First(o => o.CardsInfo.CardNumber == card.CardNumber));
            Run(cards.CompleteUserCommand);
            var dates = Next<TravelDatesViewModel>();
            // Departure is 3 days from today and return is 10 days from today; the server keeps
            // both dates.
            dates.SelectedDepartureDate = DateTime.Today.AddDays(3);
            dates.SelectedReturnDate = DateTime.Today.AddDays(10);
            Run(dates.CompleteUserCommand);
            var destinations = Next<TravelDestinationsViewModel>();
            destinations.Value = "Lisbon, Portugal";
            Run(destinations.CompleteUserCommand);
            var review = Shown<ReviewTravelNotificationsViewModel>();
            // The comments row is filled from the screen, after the flow's steps.
            WaitFor(() => review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Any(), "the comments row");
            Run(review.RowSelectedCommand, review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Single());
            var comments = Next<TravelCommentsViewModel>();
            comments.Value = "Business trip";
            Run(comments.CompleteUserCommand);
            // The wait ends when the row's Data shows the comment entered.
            WaitFor(() => review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Any(r => r.Data == "Business trip"), "the comments on the review");
            Run(review.CompleteReviewUserCommand);
            Next<SuccessViewModel>();
            var saved = Jdoe.TravelNotifications.Last();
            // Exactly the chosen card is attached to the notification.
            Assert.Equal(new[] { card.CardNumber }, saved.Cards.Select(k => k.CardNumber));
            Assert.Equal((DateTime.Today.AddDays(3), DateTime.Today.AddDays(10)), (saved.DepartureDate.Date, saved.ReturnDate.Date));
            Assert.Equal(("Lisbon, Portugal", "Business trip"), (saved.Destinations, saved.Comments));
        }

        [Fact]
        public void TheAtmRebateRowShowsTheRebateFromTheServer()
        {
            Tap<AtmRebateRowViewModel>(OpenCardManagement());
            var rebate = Next<AtmRebateDialogViewModel>();
            WaitFor(() => rebate.AvailableAmount != null, "the rebate");
            // The amounts come back formatted as currency.
            Assert.Equal(("$6.50", "$20.00"), (rebate.AvailableAmount, rebate.MaxAmount));
            // AsOf must contain the as-of text the server supplies.
            Assert.Contains("11/2026 30th", rebate.AsOf);
        }

        /// <summary>A wrong number is refused by the server: its message shows in an alert and the card stays on the number screen; the last try is told.</summary>
        [Fact]
        public void AWrongCardNumberIsRefusedWithTheServersMessage()
        {
            var number = OpenActivateCardNumber();
            foreach (var message in new[] { "That card number is not valid for activation.", "That card number is not valid for activation. You have one try left." })
            {
                // The alert count is read before each try, so the wait sees the new alert.
                var shown = Alerts.Count;
                // The number matches no card, so the server refuses it.
                number.Value = "4000999999999999";
                Run(number.CompleteUserCommand);
                WaitFor(() => Alerts.Count > shown, "the alert");
                // The second message adds that one try is left.
                Assert.Equal(("Error", message), (Alerts.Last().Title?.ToString(), Alerts.Last().Message?.ToString()));
                // The alert is answered before the next try.
                Answer();
            }
            // The same number screen remains shown, and no completion screen has appeared.
            Assert.Same(number, Shown<ActivateCardNumberViewModel>());
            Assert.Null(Shown<ActivateCompleteViewModel>());
        }
    }
}
