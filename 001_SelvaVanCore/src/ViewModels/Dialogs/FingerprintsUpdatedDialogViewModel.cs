/*
 * Shows a localized notice that fingerprints were updated. Its button opens the dashboard, closes
 * this dialog and then runs the base action, in that order.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class FingerprintsUpdatedDialogViewModel : DialogViewModel
    {
        public FingerprintsUpdatedDialogViewModel()
        {
            AlertTitle = "FingerprintsUpdatedDialogAlertTitle".LocalizedString();
            ActionCommand.Title = "FingerprintsUpdatedDialogActionCommandTitle".LocalizedString();
            Description = "FingerprintsUpdatedDialogDescription".LocalizedString();
        }

        public override async Task DoAction()
        {
            // Navigation to the dashboard is awaited before this dialog closes.
            await _navigationService.Navigate<DashboardViewModel>();
            await _navigationService.Close(this);
            await base.DoAction();
        }
    }
}
