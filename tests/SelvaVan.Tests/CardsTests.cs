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
    /// <summary>Issue 14: card management (activate, lost or stolen, replace, new card, travel notifications, ATM rebate, credit card payment).</summary>
    [Collection(BankServerCollection.Name)]
    public class CardsTests : AppTest
    {
        public CardsTests(BankServerFixture server) : base(server) { }

        /// <summary>Signs the seeded member in and opens card management as the settings row does.</summary>
        CardManagementViewModel OpenCardManagement()
        {
            SignInToDashboard();
            SettingsListViewModel settings = null;
            WaitFor(() => (settings = Screens.OfType<SettingsListViewModel>().LastOrDefault()) != null && settings.Rows.Count > 0, "the settings list");
            settings.RowSelectedCommand.Execute(settings.Rows.OfType<SettingsListViewModel.CardManagementRowViewModel>().Single());
            CardManagementViewModel cards = null;
            WaitFor(() => (cards = Shown<CardManagementViewModel>()) != null && cards.Rows.Count > 0, "the card management rows");
            return cards;
        }

        /// <summary>Waits until a <typeparamref name="T"/> other than <paramref name="before"/> has been shown; returns it.</summary>
        T Next<T>(T before = null) where T : class
        {
            WaitFor(() => Shown<T>() != null && Shown<T>() != before, typeof(T).Name);
            return Shown<T>();
        }

        State Bank => (State)Server.Server.Services.GetService(typeof(State));
        Member Jdoe => Bank.FindMember("jdoe");

        /// <summary>Taps the feature row whose view model is <typeparamref name="TRow"/>.</summary>
        void Tap<TRow>(CardManagementViewModel cards) where TRow : FeatureRowViewModel =>
            cards.RowSelectedCommand.Execute(cards.Rows.OfType<TRow>().Single());

        /// <summary>Taps the activate row and passes the one-time code it asks for; returns the card number screen.</summary>
        ActivateCardNumberViewModel OpenActivateCardNumber()
        {
            var cards = OpenCardManagement();
            var signInCode = Shown<AuthenticationCodeViewModel>();
            Tap<ActivateCardRowViewModel>(cards);
            Next(signInCode).ValidateCodeCommand.Execute("123456");
            return Next<ActivateCardNumberViewModel>();
        }

        [Fact]
        public void ActivatingACardMakesItActiveAtTheServer()
        {
            var card = Jdoe.Cards.First(k => k.Status == "INACTIVE");
            var number = OpenActivateCardNumber();
            number.Value = card.CardNumber;
            Assert.True(number.CompleteUserCommand.Enabled);
            number.CompleteUserCommand.Action.Execute(null);
            Next<ActivateCompleteViewModel>();
            Assert.Equal("ACTIVE", card.Status);
            // A debit card is used with a PIN: the call to set one is offered.
            Next<NeedAPINViewModel>();
        }

        [Fact]
        public void ReportingADebitCardLostBlocksItAndOrdersTheReplacement()
        {
            var card = Jdoe.Cards.First(k => k.Kind == "Debit" && k.Status == "ACTIVE");
            var before = Jdoe.Cards.Count;
            var checking = Jdoe.FindShare("S10");
            var balance = checking.AvailableBalance;
            Tap<ReportLostStolenCardRowViewModel>(OpenCardManagement());
            var choose = Next<ChooseLostStolenCardViewModel>();
            WaitFor(() => choose.Options.Count > 0, "the cards");
            choose.CellSelectedCommand.Execute(choose.Options.Single(o => o.CardInfo.CardNumber == card.CardNumber));
            choose.CompleteUserCommand.Action.Execute(null);
            Next<WarningViewModel>().CompleteUserCommand.Action.Execute(null);
            var reason = Next<ChooseReasonViewModel>();
            reason.YesUserCommand.Action.Execute(null);
            reason.CompleteUserCommand.Action.Execute(null);
            var delivery = Next<LostStolenDeliveryViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            delivery.CellSelectedCommand.Execute(delivery.Options[0].Items.OfType<DeliveryOptionViewModel>().First(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS));
            delivery.CompleteUserCommand.Action.Execute(null);
            // Express delivery is paid from an account the member picks.
            var funds = Next<LostStolenAddFundsViewModel>();
            WaitFor(() => funds.Options.Count > 0, "the accounts");
            funds.CellSelectedCommand.Execute(funds.Options[0].Items.OfType<TransferAccountInfoViewModel>().Single(o => o.TransferAccountInfo.AccountId == "S10"));
            Run(funds.CompleteUserCommand);
            var review = Shown<ReviewLostStolenCardViewModel>();
            review.CompleteReviewUserCommand.Action.Execute(null);
            Next<SuccessViewModel>();
            Assert.Equal("LOST", card.Status);
            Assert.Equal(before + 1, Jdoe.Cards.Count);
            Assert.Equal(balance - 25m, checking.AvailableBalance);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AStolenCreditCardIsReportedWithItsLocationStateAndPin(bool pinCompromised)
        {
            // The card, or the replacement of one reported before.
            var card = Jdoe.Cards.Last(k => k.Kind == "Credit" && (k.Status == "ACTIVE" || k.Status == "INACTIVE"));
            Tap<ReportLostStolenCardRowViewModel>(OpenCardManagement());
            var choose = Next<ChooseLostStolenCardViewModel>();
            WaitFor(() => choose.Options.Count > 0, "the cards");
            choose.CellSelectedCommand.Execute(choose.Options.Single(o => o.CardInfo.CardNumber == card.CardNumber));
            choose.CompleteUserCommand.Action.Execute(null);
            Next<WarningViewModel>().CompleteUserCommand.Action.Execute(null);
            var fraud = Next<PossibleFraudViewModel>();
            fraud.NoUserCommand.Action.Execute(null);
            fraud.CompleteUserCommand.Action.Execute(null);
            var reason = Next<ChooseReasonViewModel>();
            reason.NoUserCommand.Action.Execute(null);
            reason.CompleteUserCommand.Action.Execute(null);
            var location = Next<ChooseLocationViewModel>();
            WaitFor(() => location.Options.Count > 0, "the locations");
            location.CellSelectedCommand.Execute(location.Options.First());
            location.CompleteUserCommand.Action.Execute(null);
            var country = Next<ChooseCountryViewModel>();
            WaitFor(() => !country.IsLoading, "the countries");
            country.Value = "United";
            country.CellSelectedCommand.Execute(country.Options.Single(o => o.Value == "US"));
            country.CompleteUserCommand.Action.Execute(null);
            var state = Next<ChooseStateViewModel>();
            WaitFor(() => !state.IsLoading, "the states");
            state.Value = "Ill";
            state.CellSelectedCommand.Execute(state.Options.Single(o => o.Value == "IL"));
            state.CompleteUserCommand.Action.Execute(null);
            var pin = Next<PINCompromisedViewModel>();
            Run(pinCompromised ? pin.YesUserCommand : pin.NoUserCommand);
            Run(pin.CompleteUserCommand);
            if (!pinCompromised)
            {
                var delivery = Next<LostStolenDeliveryViewModel>();
                WaitFor(() => delivery.Options.Count > 0, "the delivery options");
                delivery.CellSelectedCommand.Execute(delivery.Options[0].Items.OfType<DeliveryOptionViewModel>().First(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.STANDARD));
                delivery.CompleteUserCommand.Action.Execute(null);
            }
            var review = Shown<ReviewLostStolenCardViewModel>();
            review.CompleteReviewUserCommand.Action.Execute(null);
            Next<SuccessViewModel>();
            Assert.Equal("STOLEN", card.Status);
            Assert.Equal("HOME, IL, US", card.LossLocation);
        }

        [Fact]
        public void ReplacingADebitCardForTheOtherHolderClosesItAndIssuesTheNewCard()
        {
            var card = Jdoe.Cards.Last(k => k.Kind == "Debit" && k.Status == "ACTIVE");
            Tap<SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.ReplaceCardRowViewModel>(OpenCardManagement());
            var choose = Next<ChooseCardToReplaceViewModel>();
            WaitFor(() => choose.Options.Count > 0, "the cards");
            choose.CellSelectedCommand.Execute(choose.Options.Single(o => o.CardInfo.CardNumber == card.CardNumber));
            choose.CompleteUserCommand.Action.Execute(null);
            var reason = Next<LostOrStolenViewModel>();
            reason.YesUserCommand.Action.Execute(null);
            reason.CompleteUserCommand.Action.Execute(null);
            var ssn = Next<LastFourDigitsSSNViewModel>();
            ssn.Value = "1234";
            Assert.True(ssn.CompleteUserCommand.Enabled);
            ssn.CompleteUserCommand.Action.Execute(null);
            var member = Next<ChooseMemberViewModel>();
            member.CellSelectedCommand.Execute(member.Options.Single(o => o.Member.Name == "JOHN ROE"));
            member.CompleteUserCommand.Action.Execute(null);
            var delivery = Next<ChooseDeliveryOptionViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            delivery.CellSelectedCommand.Execute(delivery.Options.Single(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.STANDARD));
            delivery.CompleteUserCommand.Action.Execute(null);
            var review = Shown<ReviewReplaceCardViewModel>();
            Assert.Contains(review.ReviewItems, r => r is MemberNameRowViewModel);
            review.CompleteReviewUserCommand.Action.Execute(null);
            Next<SuccessViewModel>();
            Assert.Equal("CLOSED", card.Status);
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
            account.CellSelectedCommand.Execute(account.Options.Single());
            account.CompleteUserCommand.Action.Execute(null);
            var member = Next<ChooseNewCardMemberViewModel>();
            member.CellSelectedCommand.Execute(member.Options.Single(o => o.Member.Name == "JOHN ROE"));
            member.CompleteUserCommand.Action.Execute(null);
            var image = Next<ChooseCardImageViewModel>();
            WaitFor(() => image.Options.Count > 0, "the card designs");
            image.CellSelectedCommand.Execute(image.Options.Single(o => o.CardInfo.CardDescription == "Visa Debit Riverside"));
            image.CompleteUserCommand.Action.Execute(null);
            var delivery = Next<ChooseDeliveryNewCardViewModel>();
            WaitFor(() => delivery.Options.Count > 0, "the delivery options");
            delivery.CellSelectedCommand.Execute(delivery.Options.Single(o => o.ShippingInfo.ShippingType == DeliveryOptsShippingType.EXPRESS));
            delivery.CompleteUserCommand.Action.Execute(null);
            Run(Next<ATMCardDisclaimerViewModel>().CompleteUserCommand);
            var review = Shown<ReviewNewCardViewModel>();
            review.CompleteReviewUserCommand.Action.Execute(null);
            Next<SuccessViewModel>();
            var issued = Jdoe.Cards.Last();
            Assert.Equal(("JOHN ROE", "INACTIVE", "EXPRESS"), (issued.NameOnCard, issued.Status, issued.DeliveryOptionType));
            Assert.StartsWith("Visa Debit Riverside", issued.CardDescription);
            Assert.Equal(balance - 25m, checking.AvailableBalance);
        }

        [Fact]
        public void ATravelNotificationIsSavedWithItsCardsDatesDestinationsAndComments()
        {
            var card = Jdoe.Cards.First(k => k.Kind == "Credit" && k.Status == "ACTIVE");
            Tap<TravelNotificationsRowViewModel>(OpenCardManagement());
            var cards = Next<MyCardsViewModel>();
            WaitFor(() => cards.Options.Count > 0, "the cards");
            cards.CellSelectedCommand.Execute(cards.Options.SelectMany(s => s.Items).First(o => o.CardsInfo.CardNumber == card.CardNumber));
            cards.CompleteUserCommand.Action.Execute(null);
            var dates = Next<TravelDatesViewModel>();
            dates.SelectedDepartureDate = DateTime.Today.AddDays(3);
            dates.SelectedReturnDate = DateTime.Today.AddDays(10);
            dates.CompleteUserCommand.Action.Execute(null);
            var destinations = Next<TravelDestinationsViewModel>();
            destinations.Value = "Lisbon, Portugal";
            destinations.CompleteUserCommand.Action.Execute(null);
            var review = Shown<ReviewTravelNotificationsViewModel>();
            WaitFor(() => review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Any(), "the comments row");
            review.RowSelectedCommand.Execute(review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Single());
            var comments = Next<TravelCommentsViewModel>();
            comments.Value = "Business trip";
            comments.CompleteUserCommand.Action.Execute(null);
            WaitFor(() => review.ReviewItems.OfType<ReviewTravelNotificationsViewModel.CommentsRowViewModel>().Any(r => r.Data == "Business trip"), "the comments on the review");
            review.CompleteReviewUserCommand.Action.Execute(null);
            Next<SuccessViewModel>();
            var saved = Jdoe.TravelNotifications.Last();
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
            Assert.Equal(("$6.50", "$20.00"), (rebate.AvailableAmount, rebate.MaxAmount));
            Assert.Contains("11/2026 30th", rebate.AsOf);
        }

        /// <summary>A wrong number is refused by the server: its message shows in an alert and the card stays on the number screen; the last try is told.</summary>
        [Fact]
        public void AWrongCardNumberIsRefusedWithTheServersMessage()
        {
            var number = OpenActivateCardNumber();
            foreach (var message in new[] { "That card number is not valid for activation.", "That card number is not valid for activation. You have one try left." })
            {
                var shown = Alerts.Count;
                number.Value = "4000999999999999";
                number.CompleteUserCommand.Action.Execute(null);
                WaitFor(() => Alerts.Count > shown, "the alert");
                Assert.Equal(("Error", message), (Alerts.Last().Title?.ToString(), Alerts.Last().Message?.ToString()));
                Answer();
            }
            Assert.Same(number, Shown<ActivateCardNumberViewModel>());
            Assert.Null(Shown<ActivateCompleteViewModel>());
        }
    }
}
