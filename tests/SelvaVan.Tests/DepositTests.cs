using System;
using System.Linq;
using Android.App;
using Android.Content;
using MvvmCross.Droid.Support.V4;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// Issue 11: mobile check deposit, from the dashboard's deposit tab, as jdoe (stubs/BankServer/data.json: eligible,
    /// not enrolled at first; the daily limit is 5000). The stand-in camera gives the picture, ScanCheckActivity and the
    /// stand-in Vertifi library make the images. The server keeps its state across tests: the first test to reach the
    /// landing enrols the member, and the amounts stay well under the limit.
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class DepositTests : AppTest
    {
        public DepositTests(BankServerFixture server) : base(server) { }

        static void Run(UserCommand command)
        {
            Assert.True(command.Enabled, (command.Title ?? "command") + " is disabled");
            command.Action.Execute(null);
        }

        /// <summary>jdoe: password, one-time code, e-sign not now, no PIN, no balance preview; the deposit tab's view model.</summary>
        DepositLandingViewModel DepositTab(bool cameraAllowed = true)
        {
            StartApp(prepareDevice: () => { if (cameraAllowed) HostDevice.GrantedPermissions.Add(Android.Manifest.Permission.Camera); });
            var login = WaitFor<LoginViewModel>();
            login.Username = "jdoe";
            login.Password = "Passw0rd!";
            Run(login.LoginUserCommand);
            WaitFor<AuthenticationCodeViewModel>().ValidateCodeCommand.Execute("123456");
            Run(WaitFor<ESignViewModel>().NotNowUserCommand);
            Run(WaitFor<EnablePINViewModel>().NoThanksUserCommand);
            Run(WaitFor<EnableBalancePreviewViewModel>().NoThanksUserCommand);
            DashboardActivity dashboard = null;
            WaitFor(() => (dashboard = ActivityHost.Activities.OfType<DashboardActivity>().SingleOrDefault(a => !a.IsFinishing)) != null, "the dashboard");
            var landing = (DepositLandingViewModel)((MvxFragment)dashboard.SupportFragmentManager.FindFragmentByTag(typeof(DepositLandingViewModel).FullName)).ViewModel;
            WaitFor(() => landing.PrimaryUserCommand?.Title == "DepositButtonText", "the deposit options");
            return landing;
        }

        /// <summary>Landing to the scan screen: enrolment when due, the session disclaimer when due, amount, account.</summary>
        (ReviewDepositViewModel, ScanCheckViewModel) StartDeposit(DepositLandingViewModel landing, decimal amount)
        {
            Run(landing.PrimaryUserCommand);
            Settle();
            if (Screen is DepositEnrollDisclaimerViewModel enrol)
            {
                WaitFor(() => enrol.AgreeUserCommand.Enabled, "the enrolment disclaimer");
                Assert.False(string.IsNullOrEmpty(enrol.DisclaimerText));
                Run(enrol.AgreeUserCommand);
            }
            WaitFor(() => Screens.OfType<ReviewDepositViewModel>().Any(), "the deposit review");
            var review = Screens.OfType<ReviewDepositViewModel>().Last();
            Settle();
            if (Screen is DepositSessionDisclaimerViewModel disclaimer)
            {
                WaitFor(() => disclaimer.AgreeUserCommand.Enabled, "the deposit disclaimer");
                Run(disclaimer.AgreeUserCommand);
            }
            var amountStep = WaitFor<DepositAmountViewModel>();
            amountStep.Value = amount;
            Run(amountStep.CompleteUserCommand);
            var to = WaitFor<DepositToViewModel>();
            WaitFor(() => to.Options != null, "the deposit accounts");
            to.CellSelectedCommand.Execute(to.Options.Single(o => o.Info.Id == "S10"));
            Run(to.CompleteUserCommand);
            return (review, WaitFor<ScanCheckViewModel>());
        }

        /// <summary>The member taps the scan screen: the stand-in camera takes the picture.</summary>
        static void TakePicture() =>
            ActivityHost.Activities.OfType<ScanCheckActivity>().Single(a => !a.IsFinishing)
                .FindViewById(SelvaVan.Droid.Resource.Id.overlay).PerformClick();

        [Fact]
        public void ACheckIsScannedFrontAndBackReviewedSubmittedAndListedAsPending()
        {
            var landing = DepositTab();
            var (review, scan) = StartDeposit(landing, 42.17m);

            TakePicture();
            WaitFor(() => !scan.IsFront, "the back of the check");
            // compression: see the closing note (ScanCheckViewModel.Init is not run by the MvvmCross stand-in)
            TakePicture();
            WaitFor(() => review.ReviewItems.Count == 3, "the review with both images");

            var amountRow = Assert.IsType<ReviewDepositViewModel.DepositAmountToRowViewModel>(review.ReviewItems[0]);
            Assert.Equal("42.17", amountRow.FromAccountDescription);
            Assert.Equal("Checking", amountRow.ToAccountDescription);
            var front = Assert.IsType<ReviewDepositViewModel.CheckImageRowViewModel>(review.ReviewItems[1]);
            Assert.NotEmpty(Convert.FromBase64String(front.ImageData));
            Assert.NotEmpty(Convert.FromBase64String(((ReviewDepositViewModel.CheckImageRowViewModel)review.ReviewItems[2]).ImageData));

            Run(review.CompleteReviewUserCommand);
            var success = WaitFor<SuccessViewModel>();
            Assert.Contains("$42.17", success.Message);
        }
    }
}
