/*
 * Shows an alert dialog whose localized "OK" action button is visible; Prepare fills title,
 * description and image from the parameters, and the action closes the dialog before running the
 * base action.
 */
namespace SelvaVan.Core.ViewModels.Dialogs
{
    using MvvmCross.Core.ViewModels;
    using Services;
    using System.Net.Http;
    using System.Threading.Tasks;

    public class AlertDialogViewModel : DialogViewModel,
        IMvxViewModel<AlertDialogParameters>
    {
        public AlertDialogViewModel()
        {
            ActionCommand.Title = StringServices.LocalizedString("OK");
            ActionCommand.Hidden = false;
        }


#region IMvxViewModel<AlertDialogParameters> Members

        /// <summary>
        /// Parameter is dereferenced without a check, so null throws NullReferenceException.
        /// </summary>
        public void Prepare(AlertDialogParameters parameter)
        {
            this.AlertTitle = parameter.Title;
            this.Description = parameter.Description;
            this.AlertImage = parameter.Icon;
        }


        public override async Task DoAction()
        {
            // Closing comes first, so base.DoAction runs only after the navigation service has
            // closed this dialog.
            await _navigationService.Close(this);
            await base.DoAction();
        }


#endregion
    }
}
