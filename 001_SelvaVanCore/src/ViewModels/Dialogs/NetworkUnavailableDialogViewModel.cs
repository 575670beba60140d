/*
 * Shows a network-error alert with an image and localized texts, offering to open the device's
 * network settings or to dismiss. Both choices send an analytics event in the "Dialog" category.
 * The action sends its event before handing off to the base action, while dismissal sends its
 * event only after the base dismissal finishes.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class NetworkUnavailableDialogViewModel : DialogViewModel
    {
        private readonly IExternalLinkService _externalLinkService;

        public NetworkUnavailableDialogViewModel(IExternalLinkService externalLinkService)
        {
            _externalLinkService = externalLinkService;
            AlertImage = Image.NetworkError;
            AlertTitle = StringServices.LocalizedString("Network_Dialog_AlertTitle");
            Description = StringServices.LocalizedString("Network_Dialog_AlertMessage");
            ActionCommand.Title = StringServices.LocalizedString("Network_Dialog_Settings");
            DismissCommand.Title = StringServices.LocalizedString("Network_Dialog_Dismiss");
        }

        public override Task DoAction()
        {
            _externalLinkService.OpenNetworkSettings();
            // The "Network Settings" label separates this event from the "Dismiss" event sent on
            // dismissal.
            _analyticsService.SendEvent("Dialog", "Navigation Action", "Network Settings", null);

            return base.DoAction();
        }

        public override async Task DismissViewModel()
        {
            await base.DismissViewModel();

            _analyticsService.SendEvent("Dialog", "Navigation Action", "Dismiss", null);
        }
    }
}
