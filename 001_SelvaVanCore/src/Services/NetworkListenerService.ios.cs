/*
 * Watches the network service's availability event from construction onward and opens the
 * network-unavailable dialog when connectivity is lost. A flag shows the dialog once per outage,
 * until the network is reported available again.
 */
using System;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.Services
{
    public class NetworkListenerService : MvxNavigatingObject
    {
        private readonly INetworkService networkService;
        private readonly IMvxNavigationService mvxNavigationService;
        private bool networkUnavailable;

        public NetworkListenerService(INetworkService networkService, IMvxNavigationService navigationService)
        {
            this.networkService = networkService;
            this.mvxNavigationService = navigationService;
            this.networkService.NetworkAvailabilityChange += HandleNetworkChange;
        }

        private async void HandleNetworkChange(NetworkAvailabilityChangedEventArgs args)
        {
            if(args.NetworkAvailable){
                networkUnavailable = false;
            }
            else if(!networkUnavailable)
            {
                // The flag is set before awaiting navigation, so a second loss event that arrives
                // while the dialog is opening does not open another one.
                networkUnavailable = true;
				await mvxNavigationService.Navigate<NetworkUnavailableDialogViewModel>();
            }
        }
    }
}
