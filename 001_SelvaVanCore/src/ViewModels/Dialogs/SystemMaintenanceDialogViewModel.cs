/*
 * Shows a maintenance alert with a sign-out action. The constructor sets the fixed title, image
 * and button. Prepare adds the message from the navigation parameter, and the action closes the
 * dialog before running the base action.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    [Analytics("Under Maintenance", "Under Maintenance")]
    public class SystemMaintenanceDialogViewModel : DialogViewModel, IMvxViewModel<SystemMaintenanceDialogParameters>
    {
        public SystemMaintenanceDialogViewModel()
        {
            AlertTitle = StringServices.LocalizedString("YourAccountIsUnderMaintenance");
            AlertImage = Image.SystemHasMaintenanceAlert;
            ActionCommand.Title = StringServices.LocalizedString("DialogSignOutLabel");
            // Title copies AlertTitle, so it must be assigned after AlertTitle is set.
            Title = AlertTitle;
            ActionCommand.Hidden = false;
        }

        public void Prepare(SystemMaintenanceDialogParameters parameter)
        {
            // A null parameter throws here.
            Description = parameter.Message;
        }

        public override async Task DoAction()
        {
            await _navigationService.Close(this);
            await base.DoAction();
        }
    }
}
