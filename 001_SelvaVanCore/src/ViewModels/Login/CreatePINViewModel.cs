/*
 * Collects a new PIN during login and passes it on for confirmation. MvvmCross hands over the
 * login options through Prepare; when the inherited PIN entry completes, the PIN is written into
 * those options, which are sent to the confirmation screen.
 */
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dialogs;
using Conditions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Create Pin", "Login")]
    public class CreatePINViewModel : PINViewModel, IMvxViewModel<LoginOptionParameters>
    {
        LoginOptionParameters LoginOption;
        public IMvxAsyncCommand CloseViewModelCommand { get; private set; }

        public override async Task Initialize()
        {
            await base.Initialize();
            CloseViewModelCommand = new MvxAsyncCommand(CloseViewModel);
        }

        public void Prepare(LoginOptionParameters parameter)
        {
            LoginOption = parameter;
            // A null parameter throws here, so PinComplete never writes into a missing options
            // object.
            Condition.Requires(LoginOption).IsNotNull();
        }

        protected override async Task PinComplete()
        {
            LoginOption.PIN = PIN;
            await _navigationService.Navigate<PINConfirmationViewModel, LoginOptionParameters>(LoginOption);
            // Clearing after navigation leaves the entry empty if this screen is shown again.
            PIN = string.Empty;
        }

        private async Task CloseViewModel()
        {
            await _navigationService.Close(this);
        }
    }
}
