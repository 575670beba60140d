/*
 * Backs a maintenance screen that shows a fixed localized header, subheader and server image, plus
 * a retry button. Retry asks the configuration service for links through the Load utility. It
 * navigates to the login view model only when that call succeeds; otherwise the user stays here
 * and can retry again.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;

namespace SelvaVan.Core.ViewModels
{
    public class SystemMaintenanceViewModel : LoadableViewModel
    {
        private readonly IConfigurationService _configService;

        private UserCommand _retryUserCommand;
        
        public SystemMaintenanceViewModel(IConfigurationService configService)
        {
            _configService = configService;
           
            // Retry is wrapped in an async command, so the awaited links call and the navigation
            // run when the command executes.
            RetryUserCommand = new AsyncUserCommand(Retry, StringServices.LocalizedString("SystemMaintenanceViewModel_Retry"));
        }

        public string Header => StringServices.LocalizedString("SystemMaintenanceViewModel_SystemGoingThroughMaintenance");

        public string Subheader => StringServices.LocalizedString("SystemMaintenanceViewModel_WereWorkingToImproveProduct");

        public Image Image => Image.Server;

        public UserCommand RetryUserCommand
        {
            get { return _retryUserCommand; }
            set { SetProperty(ref _retryUserCommand, value); }
        }

        public async Task Retry()
        {
            Result<Models.API.Configuration.Links.Response> result = await Utilities.Load.Get()
                .Call(_configService.GetLinks);
            
            if (!result.IsSuccess)
                return;

            await BaseViewModel._navigationService.Navigate<Login.LoginViewModel>();
        }
    }
}
