/*
 * Dashboard landing view model that keeps a count of secure messages and shows it as the title of
 * a message button. The count starts from the repository's last known value, then follows change
 * messages from the messenger until Dispose unsubscribes. Pressing the button navigates to the
 * message center.
 */
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard
{
    public class DashboardLandingViewModel : LandingViewModel
    {
        int _messageCount;

        public int MessageCount
        {
            get { return _messageCount; }
            // Each set also rewrites the button title: a count of 3 shows "3", while zero or a
            // negative count leaves it empty.
            set
            {
                SetProperty(ref _messageCount, value);

                if (MessageButtonAction != null)
                {
                    if (value > 0)
                        MessageButtonAction.Title = value.ToString();
                    else
                        MessageButtonAction.Title = "";
                }
            }
        }
		UserCommand _messageButtonAction;

        public UserCommand MessageButtonAction{
            get { return _messageButtonAction; }
            set {
                SetProperty(ref _messageButtonAction, value);
            }
        }




		public IMvxMessenger Messenger { get; private set; }


        MvxSubscriptionToken numberOfMessagesChangedToken;
        public DashboardLandingViewModel(IMvxMessenger _messengerService)
        {
            Messenger = _messengerService;
            // The button must exist before MessageCount is first set below, or the null check in
            // its setter would skip the title.
            MessageButtonAction = new UserCommand(DoMessageCenter, null, true);

            // The token is kept so that Dispose can end this subscription.
            numberOfMessagesChangedToken = _messengerService.Subscribe<Services.SecureMessagesRepository.NumberOfMessagesChanged>(HandleNumberOfMessagesChanged);
            MessageCount = Mvx.Resolve<ISecureMessagesRepository>().LastMessageCount;
		}

        public override void Dispose()
        {
            Messenger.Unsubscribe<Services.SecureMessagesRepository.NumberOfMessagesChanged>(numberOfMessagesChangedToken);
        }

        public void HandleNumberOfMessagesChanged(Services.SecureMessagesRepository.NumberOfMessagesChanged message)
        {
            MessageCount = message.Messages;
        }

        public async void DoMessageCenter()
        {
            await _navigationService.Navigate<MessagesContainerViewModel>();
        }
    }
}
