using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.BankServer;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Login;
using Xunit;
using Xunit.Abstractions;

namespace SelvaVan.Tests
{
    /// <summary>Issue 14: card management (activate, lost or stolen, replace, new card, travel notifications, ATM rebate, credit card payment).</summary>
    [Collection(BankServerCollection.Name)]
    public class CardsTests : AppTest
    {
        readonly ITestOutputHelper _out;
        public CardsTests(BankServerFixture server, ITestOutputHelper output) : base(server) { _out = output; }

        /// <summary>Signs in as the seeded member (password, one-time code, e-sign, no PIN nor preview) and opens card management as the settings row does.</summary>
        CardManagementViewModel OpenCardManagement()
        {
            var login = Assert.IsType<LoginViewModel>(StartApp());
            login.Username = "jdoe";
            login.Password = "Passw0rd!";
            login.LoginUserCommand.Action.Execute(null);
            WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand.Execute("123456");
            WaitFor<ESignViewModel>().IAgreeUserCommand.Action.Execute(null);
            WaitFor(() => Screen is DashboardViewModel || Screen is BaseEnableViewModel && ((BaseEnableViewModel)Screen).NoThanksUserCommand != null, "the dashboard");
            while (Screen is BaseEnableViewModel enable)
            {
                enable.NoThanksUserCommand.Action.Execute(null);
                WaitFor(() => Screen != enable, "the next setup step");
            }
            SettingsListViewModel settings = null;
            WaitFor(() => (settings = Screens.OfType<SettingsListViewModel>().LastOrDefault()) != null && settings.Rows.Count > 0, "the settings list");
            settings.RowSelectedCommand.Execute(settings.Rows.OfType<SettingsListViewModel.CardManagementRowViewModel>().Single());
            CardManagementViewModel cards = null;
            WaitFor(() => (cards = Shown<CardManagementViewModel>()) != null && cards.Rows.Count > 0, "the card management rows");
            return cards;
        }

        /// <summary>The latest <typeparamref name="T"/> shown (an activity's or a fragment's view model).</summary>
        T Shown<T>() where T : class => Screens.OfType<T>().LastOrDefault();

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

        void Dump()
        {
            foreach (var s in Screens) _out.WriteLine("screen " + s.GetType().Name);
            foreach (var a in Alerts) _out.WriteLine("alert " + a.Title + ": " + a.Message);
        }

        [Fact]
        public void ActivatingACardMakesItActiveAtTheServer()
        {
            try {
            var card = Jdoe.Cards.First(k => k.Status == "INACTIVE");
            Tap<ActivateCardRowViewModel>(OpenCardManagement());
            Next<AuthenticationCodeViewModel>(Shown<AuthenticationCodeViewModel>()).ValidateCodeCommand.Execute("123456");
            var number = Next<ActivateCardNumberViewModel>();
            number.Value = card.CardNumber;
            Assert.True(number.CompleteUserCommand.Enabled);
            number.CompleteUserCommand.Action.Execute(null);
            Next<ActivateCompleteViewModel>();
            Assert.Equal("ACTIVE", card.Status);
            } finally { Dump(); }
        }
    }
}
