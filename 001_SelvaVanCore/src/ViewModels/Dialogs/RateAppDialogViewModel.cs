/*
 * A two-step rating dialog first asks whether the user enjoys the app, then asks them to rate it
 * in the store. CurrentState picks the step, and DoAction and DismissViewModel both branch on it.
 * On the first step, the action button rewrites the texts in place and moves to the rate step,
 * while the dismiss button opens a feedback email and closes. On the rate step, the action button
 * opens the store rating and closes, while the dismiss button falls back to the base dismissal.
 * Each response sends an analytics event.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.SecureMessages;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class RateAppDialogViewModel : DialogViewModel
    {
        /// <summary>
        /// Not set here, so it starts at EnjoyAppPrompt, the enum's zero value; only DoAction
        /// changes it, and only forward to RatePrompt.
        /// </summary>
        public State CurrentState;

        readonly IPlatformInfoService platformInfoService;
        readonly IExternalLinkService externalLinkService;

        public RateAppDialogViewModel(IPlatformInfoService platformInfoService, IExternalLinkService externalLinkService)
        {
            this.platformInfoService = platformInfoService;
            this.externalLinkService = externalLinkService;

            AlertImage = Image.DialogsInfoIcon;
            AlertTitle = StringServices.LocalizedString("RateAppDialog_AlertTitleText");
            DismissCommand.Title = StringServices.LocalizedString("RateAppDialog_DismissTitleText");
            ActionCommand.Title = StringServices.LocalizedString("RateAppDialog_ActionTitleText");
            Description = StringServices.LocalizedString("RateAppDialog_DescriptionTextOne");
            // The close command skips analytics and the feedback email and just closes the dialog
            // through DoClose.
            CloseCommand = new AsyncUserCommand(DoClose, null, true, false);
        }

        //Determines what action to take based on which prompt the user just responded to
        public override async Task DoAction()
        {
            switch (CurrentState)
            {
                case State.EnjoyAppPrompt:
                    //Send analytics response
                    _analyticsService.SendEvent("PZObdatec", "AUT_IntroScreenResponded", "Rate");

                    DismissCommand.Title = StringServices.LocalizedString("RateAppDialog_DismissTextTwo");

                    CurrentState = State.RatePrompt;

                    // The text is the localized sentence plus a space, the store name and "?", as
                    // in "<text> <StoreName>?".
                    Description = StringServices.LocalizedString("RateAppDialog_DescriptionText") + " " + platformInfoService.StoreName + "?";
                    Title = StringServices.LocalizedString("RateAppDialog_SuccessTitleText");
                    ActionCommand.Title = StringServices.LocalizedString("RateAppDialog_SuccessTitleText");
                    break;

                // Reached only in RatePrompt, since EnjoyAppPrompt is handled above.
                default:
                    _analyticsService.SendEvent("PZObdatec", "AUT_AutomaticMessages", "RateInStore");

                    // The store rating is awaited before the dialog closes.
                    await externalLinkService.RateApp();
                    await _navigationService.Close(this);
                    break;
            }
        }

        public override async Task DismissViewModel()
        {
            if (CurrentState == State.EnjoyAppPrompt)
            {
                _analyticsService.SendEvent("PZObdatec", "AUT_IntroScreenResponded", "No");
                await externalLinkService.OpenEmail(Constants.HardcodedAPIValues.GeneralFeedbackEmailAddress, Constants.HardcodedAPIValues.GeneralFeedbackSubject);
                await _navigationService.Close(this);
            }
            else
            {
                _analyticsService.SendEvent("PZObdatec", "AUT_IntroScreenResponded", "MayBeLater");
                await base.DismissViewModel();
            }
        }

        public async Task DoClose()
        {
            await _navigationService.Close(this);
        }

        public enum State
        {
            EnjoyAppPrompt,
            RatePrompt
        }
    }
}
