/*
 * Shows a dialog telling the user a permission was denied. Its title, text and image come from a
 * parameters object passed to Prepare. The OK button dismisses the dialog, and the Settings button
 * opens the device settings before running the base dialog action.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class PermissionDeniedDialogParameters
    {
		public string Title, Description;
		public Image AlertImage;
        
		public PermissionDeniedDialogParameters(string title, string description, Image image)
        {
            Title = title;
            Description = description;
            AlertImage = image;
		}
    }

    [Analytics("Mobile Deposit - Update Camera Settings", "Deposit")]
    public class PermissionDeniedDialogViewModel : DialogViewModel, IMvxViewModel<PermissionDeniedDialogParameters>
	{
		readonly IExternalLinkService externalLinkService;
        public PermissionDeniedDialogViewModel(IExternalLinkService externalLinkService)
        {
            this.externalLinkService = externalLinkService;
            // Button titles are set once from localized keys at construction, so they stay the
            // same whatever parameters Prepare receives.
            DismissCommand.Title = StringServices.LocalizedString("OkButtonKey");
            ActionCommand.Title = StringServices.LocalizedString("SettingsButtonKey");
		}

		public override Task DoAction()
		{
            // Opens settings first and then returns the base action's task, so the base dialog
            // behaviour still runs.
            this.externalLinkService.OpenSettings();
            return base.DoAction();
		}

		/// <summary>
		/// A null parameter throws a NullReferenceException here, because its fields are read
		/// without a check.
		/// </summary>
		public void Prepare(PermissionDeniedDialogParameters parameter)
        {
            AlertTitle = parameter.Title;
            Description = parameter.Description;  
            AlertImage = parameter.AlertImage;
		}
    }
}
