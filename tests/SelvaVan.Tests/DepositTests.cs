/*
 * Drives the mobile check deposit through the app's view models and Android activities, then
 * checks what the bank server recorded. Each test builds on a chain of helpers. DepositTab signs
 * in and waits for the landing. StartDeposit goes through enrolment, the disclaimers, the amount
 * and the account step, and returns the review and scan screens. TakePicture clicks the live scan
 * activity's overlay, and Deposit adds both pictures and the submit. Every test shares the
 * server's State through Bank, so its assertions compare against deposits stored by earlier tests.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using MvvmCross.Droid.Support.V4;
using SelvaVan.BankServer;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>
    /// Mobile check deposit, from the dashboard's deposit tab, as jdoe (stubs/BankServer/data.json: eligible,
    /// not enrolled at first; the daily limit is 5000; image compression 20 colour, 21 black and white). The stand-in camera
    /// gives the picture, ScanCheckActivity and the stand-in Vertifi library make the images. The server keeps its state
    /// across tests: the first test to reach the landing enrols the member, and the amounts made stay well under the limit.
    /// </summary>
    [Collection(BankServerCollection.Name)]
    public class DepositTests : AppTest
    {
        public DepositTests(BankServerFixture server) : base(server) { }

        /// <summary>jdoe: password, one-time code, e-sign not now, no PIN, no balance preview; the deposit tab's view model.</summary>
        DepositLandingViewModel DepositTab(bool cameraAllowed = true)
        {
            // The callback adds the camera permission to the host device only when cameraAllowed
            // is true. With false the permission stays ungranted, and tapping Deposit leads to the
            // permission request instead of the review.
            SignInToDashboard(() => { if (cameraAllowed) HostDevice.GrantedPermissions.Add(Android.Manifest.Permission.Camera); });
            var landing = DashboardTab<DepositLandingViewModel>();
            // The landing fills its commands after it loads. Waiting for the primary command's
            // title avoids running a command that is null or not yet set.
            WaitFor(() => landing.PrimaryUserCommand?.Title == "DepositButtonText", "the deposit options");
            return landing;
        }

        /// <summary>Deposit tapped: enrolment when due (agree), then what the app opens.</summary>
        void TapDeposit(DepositLandingViewModel landing)
        {
            Run(landing.PrimaryUserCommand);
            // Settle lets the navigation started by the command finish, so Screen is the screen
            // the tap opened.
            Settle();
            // The enrolment disclaimer appears only while the member is not enrolled. Server state
            // persists across tests, so normally only the first test to get here agrees to it.
            if (Screen is DepositEnrollDisclaimerViewModel enrol)
            {
                WaitFor(() => enrol.AgreeUserCommand.Enabled, "the enrolment disclaimer");
                Assert.False(string.IsNullOrEmpty(enrol.DisclaimerText));
                Run(enrol.AgreeUserCommand);
            }
        }

        /// <summary>Landing to the scan screen: enrolment when due, the session disclaimer when due, amount, account.</summary>
        (ReviewDepositViewModel, ScanCheckViewModel) StartDeposit(DepositLandingViewModel landing, decimal amount)
        {
            TapDeposit(landing);
            // The review opens first and the remaining steps stack on top of it. That is why
            // closing the account step later lands back on this same review.
            WaitFor(() => Screens.OfType<ReviewDepositViewModel>().Any(), "the deposit review");
            var review = Screens.OfType<ReviewDepositViewModel>().Last();
            // After settling, Screen is the session disclaimer only when the server says one is
            // due. Otherwise the amount step is already current.
            Settle();
            if (Screen is DepositSessionDisclaimerViewModel disclaimer)
            {
                WaitFor(() => disclaimer.AgreeUserCommand.Enabled, "the deposit disclaimer");
                Run(disclaimer.AgreeUserCommand);
            }
            var amountStep = WaitFor<DepositAmountViewModel>();
            amountStep.Value = amount;
            // The same amount entered again (e.g. "42.10" after "42.1") keeps Next on.
            amountStep.Value = amount;
            Run(amountStep.CompleteUserCommand);
            var to = WaitFor<DepositToViewModel>();
            WaitFor(() => to.Options != null, "the deposit accounts");
            // Single throws unless exactly one option has Id S10. The recorded deposit is later
            // expected on that account.
            Run(to.CellSelectedCommand, to.Options.Single(o => o.Info.Id == "S10"));
            Run(to.CompleteUserCommand);
            return (review, WaitFor<ScanCheckViewModel>());
        }

        /// <summary>The member taps the scan screen: the stand-in camera takes the picture.</summary>
        static void TakePicture() =>
            ActivityHost.Activities.OfType<ScanCheckActivity>().Single(a => !a.IsFinishing)
                .FindViewById(SelvaVan.Droid.Resource.Id.overlay).PerformClick();

        /// <summary>Front and back pictures taken and submitted from the review; the success screen.</summary>
        SuccessViewModel Deposit(DepositLandingViewModel landing, decimal amount)
        {
            var (review, scan) = StartDeposit(landing, amount);
            TakePicture();
            // IsFront turns false once the front image is accepted. The second picture is
            // therefore taken of the back.
            WaitFor(() => !scan.IsFront, "the back of the check");
            TakePicture();
            // Three items means the amount row plus the front and back image rows. Submitting
            // earlier would find the command hidden, as the last test shows.
            WaitFor(() => review.ReviewItems.Count == 3, "the review with both images");
            Run(review.CompleteReviewUserCommand);
            WaitFor(() => Shown<SuccessViewModel>() != null, "the success screen");
            return Shown<SuccessViewModel>();
        }

        /// <summary>
        /// Resolves the server's in-memory State from its service provider, so tests read deposits,
        /// drafts and members exactly as the server stored them.
        /// </summary>
        State Bank => (State)Server.Server.Services.GetService(typeof(State));

        [Fact]
        public void ACheckIsScannedFrontAndBackReviewedAndSubmitted()
        {
            var (review, scan) = StartDeposit(DepositTab(), 42.17m);
            // the compression the activity gives the JPEG/PNG encoders: the server's configuration (data.json)
            WaitFor(() => scan.ImageCompressionPercentForColorDroid != 0, "the compression settings");
            Assert.Equal((20, 21), (scan.ImageCompressionPercentForColorDroid, scan.ImageCompressionPercentForBandWDroid));

            TakePicture();
            WaitFor(() => !scan.IsFront, "the back of the check");
            TakePicture();
            WaitFor(() => review.ReviewItems.Count == 3, "the review with both images");

            var amountRow = Assert.IsType<ReviewDepositViewModel.DepositAmountToRowViewModel>(review.ReviewItems[0]);
            // The amount row carries the amount text in FromAccountDescription and the account
            // name in ToAccountDescription.
            Assert.Equal(("42.17", "Checking"), (amountRow.FromAccountDescription, amountRow.ToAccountDescription));
            var front = ((ReviewDepositViewModel.CheckImageRowViewModel)review.ReviewItems[1]).ImageData;
            var back = ((ReviewDepositViewModel.CheckImageRowViewModel)review.ReviewItems[2]).ImageData;
            // The image data is base64. Decoding throws on malformed text, and NotEmpty rejects an
            // image that decodes to no bytes.
            Assert.NotEmpty(Convert.FromBase64String(front));
            Assert.NotEmpty(Convert.FromBase64String(back));

            Run(review.CompleteReviewUserCommand);
            WaitFor(() => Shown<SuccessViewModel>() != null, "the success screen");
            var success = Shown<SuccessViewModel>();
            Assert.Contains("Your deposit of $42.17 was received", success.Message);
            // The success screen closes itself after its delay, and the deposit with it.
            ClosedBackTo<DashboardActivity>(success);
            var recorded = Bank.FindMember("jdoe").Deposits.Last();
            Assert.Equal((42.17m, "S10", "Pending"), (recorded.Info.Amount, recorded.Info.AccountNumber, recorded.Info.DepositStatus));
            // The server must hold exactly the base64 strings the review showed, with no
            // re-encoding in between.
            Assert.Equal((front, back), (recorded.Items[0].FrontImage, recorded.Items[0].BackImage));
        }

        [Fact]
        public void TheHistoryListsTheDepositJustMadeAsPendingWithItsImages()
        {
            var landing = DepositTab();
            Deposit(landing, 13.31m);
            var sent = Bank.FindMember("jdoe").Deposits.Last();

            // The history command is found by its localized title. Single throws if no user
            // command, or more than one, has that title.
            Run(landing.UserCommands.Single(c => c.Title == StringServices.LocalizedString("TransferFundsReviewViewHistory")));
            var history = WaitFor<DepositHistoryViewModel>();
            WaitFor(() => history.Sections != null, "the deposit history");
            // The first section is expected to be the pending one, and the deposit just made must
            // appear in it.
            var pending = history.Sections[0];
            Assert.True(pending.Pending);
            var row = pending.Items.Single(r => r.Info.DepositId == sent.Info.DepositId);
            Assert.Equal((13.31m, "Pending"), (row.Info.Amount, row.DepositStatus));
            // The row's description is today's date as two-digit day, month and year separated by
            // dots, then " | Checking". The escaped dots keep them literal in the format.
            Assert.Equal(DateTime.Today.ToString(@"dd\.MM\.yy") + " | Checking", row.DepositDescription);

            Run(history.DepositSelected, row);
            var manage = WaitFor<ManageDepositViewModel>();
            WaitFor(() => manage.Items.Count == 3, "the deposit's details");
            Assert.Equal("13.31", ((ManageDepositViewModel.DepositAmountToRowViewModel)manage.Items[0]).FromAccountDescription);
            var frontRow = (ReviewDepositViewModel.CheckImageRowViewModel)manage.Items[1];
            Assert.Equal((sent.Items[0].FrontImage, sent.Items[0].BackImage), (frontRow.ImageData, ((ReviewDepositViewModel.CheckImageRowViewModel)manage.Items[2]).ImageData));

            // Selecting the front image row opens the single-image screen, which must show the
            // stored front image.
            Run(manage.RowSelectedCommand, frontRow);
            Assert.Equal(sent.Items[0].FrontImage, WaitFor<CheckImageViewModel>().Image);
        }

        [Fact]
        public void AnAmountOverTheDailyLimitIsRefusedAtTheFrontPicture()
        {
            // 6000 exceeds the 5000 daily limit. The amount and account steps accept it, and the
            // refusal comes only when the front picture is taken.
            var (_, scan) = StartDeposit(DepositTab(), 6000m);
            // The count is taken before the picture, so the final assertion proves the refusal
            // stored no deposit.
            var before = Bank.FindMember("jdoe").Deposits.Count;
            TakePicture();
            WaitFor(() => Alerts.Any(a => a.Message == "This deposit is over your daily mobile deposit limit of $5,000.00."), "the limit refusal");
            Assert.True(scan.IsFront);
            // No draft for this amount may remain on the server after the refusal.
            Assert.Empty(Bank.FindMember("jdoe").DepositDrafts.Values.Where(d => d.Amount == 6000m));
            Assert.Equal(before, Bank.FindMember("jdoe").Deposits.Count);
        }

        [Fact]
        public void WithoutTheCameraTheDeniedScreenIsShownAfterTheRefusedRequest()
        {
            var landing = DepositTab(cameraAllowed: false);
            TapDeposit(landing);
            var ask = WaitFor<RequestCameraPermissionDialogViewModel>();
            // The request goes to the host device, where the camera permission was never granted,
            // so it is refused.
            Run(ask.ActionCommand);
            WaitFor(() => Screen != ask, "the request dialog to close");

            // A second tap after the refusal must show the denied dialog, not the request dialog
            // again.
            Run(landing.PrimaryUserCommand);
            var denied = WaitFor<PermissionDeniedDialogViewModel>();
            Assert.Equal(StringServices.LocalizedString("ReceiveFundsFromCameraPermissionTitle"), denied.AlertTitle);
            Assert.DoesNotContain(Screens, s => s is ReviewDepositViewModel);
        }
    
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void TheSubmitStaysHiddenWithoutBothPictures(int pictures)
        {
            var (review, scan) = StartDeposit(DepositTab(), 11m);
            // With 0 the test leaves before any picture. With 1 it leaves after the front picture,
            // so the back is still missing.
            if (pictures == 1)
            {
                TakePicture();
                WaitFor(() => !scan.IsFront, "the back of the check");
            }
            // the scan screen's back button (the account step again), that step closed: the review without its submit
            ActivityHost.Activities.OfType<ScanCheckActivity>().Single(a => !a.IsFinishing).FindViewById(SelvaVan.Droid.Resource.Id.back).PerformClick();
            WaitFor(() => Screen is DepositToViewModel, "the account step");
            // Closing the account step's modal uncovers the review that StartDeposit opened
            // underneath.
            Run(((DepositToViewModel)Screen).CloseModalCommand);
            WaitFor(() => Screen == review, "the review");

            // The submit stays hidden unless the review has both images. An 11 deposit must
            // therefore be absent from the server.
            Assert.True(review.CompleteReviewUserCommand.Hidden);
            Assert.DoesNotContain(Bank.FindMember("jdoe").Deposits, d => d.Info.Amount == 11m);
        }
    }
}
