/*
 * Help screen view model that takes a help key when prepared and moves to landing or detail help
 * screens through async commands. Prepare stores the incoming key in SelectedHelpKey. The landing
 * command later passes that key, along with this model's own close command, as navigation
 * parameters. The close command closes this view model through the same navigation service.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Help
{
    public class HelpViewParameters
    {
        public HelpViewParameters(string helpKey)
        {
            HelpKey = helpKey;
        }
        public string HelpKey { get; set; }
    }

    public class HelpViewModel : LoadableViewModel, IMvxViewModel<HelpViewParameters>
    {
        public IMvxAsyncCommand ShowHelpLandingCommand { get; private set; }
        public IMvxAsyncCommand ShowHelpDetailCommand { get; private set; }
        public IMvxAsyncCommand CloseCommand { get; private set; }
        public string SelectedHelpKey { get; set; }

        public HelpViewModel()
        {
            ShowHelpLandingCommand = new MvxAsyncCommand(ShowHelpLandingAsync);
            ShowHelpDetailCommand = new MvxAsyncCommand(ShowHelpDetailAsync);
            CloseCommand = new MvxAsyncCommand(CloseAsync);
        }

        private async Task ShowHelpLandingAsync()
        {
            // Passing CloseCommand lets the landing screen also close this help view.
            var ViewModel = new HelpLandingViewParameters(SelectedHelpKey, CloseCommand);
            await _navigationService.Navigate<HelpLandingViewModel, HelpLandingViewParameters>(ViewModel);
        }

        private async Task ShowHelpDetailAsync()
        {
            await _navigationService.Navigate<HelpDetailViewModel>();
        }

        private async Task CloseAsync()
        {
            await _navigationService.Close(this);
        }

        public void Prepare(HelpViewParameters parameter)
        {
            // A null parameter throws here.
            SelectedHelpKey = parameter.HelpKey;
        }
    }
}
