using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
    /// <summary>
    /// Host screen of the message center: once its view first appears it shows the landing list,
    /// which can close the whole container through CloseCommand.
    /// </summary>
    public class MessagesContainerViewModel : BaseViewModel
    {
        private bool _landingShown;

        public MessagesContainerViewModel()
        {
            Title = StringServices.LocalizedString("Messages");
            CloseCommand = new MvxAsyncCommand(Close);
        }

        public IMvxAsyncCommand CloseCommand { get; private set; }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            if (_landingShown)
                return;

            _landingShown = true;
            await _navigationService.Navigate<MessageCenterLandingViewModel, MessageCenterLandingParameters>(
                new MessageCenterLandingParameters(CloseCommand));
        }

        private async Task Close()
        {
            await _navigationService.Close(this);
        }
    }
}
