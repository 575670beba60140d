/*
 * Dialog view model asking the user to allow camera access for mobile deposit, with its localized
 * title, description, image and button labels all set in the constructor. Its action requests
 * permission, then closes the dialog and goes on to deposit review only when access is granted.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    [Analytics("Mobile Deposit - Allow Camera", "Deposit")]
    public class RequestCameraPermissionDialogViewModel : DialogViewModel
    {
        private readonly ICameraPermissionService _permissionService;

        public RequestCameraPermissionDialogViewModel(ICameraPermissionService permissionService)
        {
            _permissionService = permissionService;

            AlertTitle = StringServices.LocalizedString(Constants.StringConstants.RequestPermissionTitle);
            Description = StringServices.LocalizedString(Constants.StringConstants.RequestPermissionDescription);
            AlertImage = Images.CameraDialog;
            ActionCommand.Title = StringServices.LocalizedString(Constants.StringConstants.RequestPermissionPositiveButtonName);
            DismissCommand.Title = StringServices.LocalizedString(Constants.StringConstants.RequestPermissionNegativeButton);
        }

        public override Task DoAction()
        {
            // The request is started but not awaited, so base.DoAction runs and returns at once,
            // while closing and any navigation happen later in the continuation.
            _permissionService.RequestPermissionAsync()
                              .ContinueWith(async (r) =>
                              {
                                  await _navigationService.Close(this);

                                  // r is the finished request task, so awaiting it yields its
                                  // CameraPermission; any result other than Granted stops after
                                  // the close, with no navigation.
                                  if (await r == CameraPermission.Granted)
                                      await _navigationService.Navigate<ReviewDepositViewModel>();
                              });

            return base.DoAction();
        }
    }
}
