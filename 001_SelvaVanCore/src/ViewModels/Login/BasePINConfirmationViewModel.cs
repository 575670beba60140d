/*
 * Confirms a PIN by comparing a second entry with the PIN carried in the navigation parameter. On
 * a match it registers an elevation token through the login service and stores that token with the
 * PIN in secure storage. Prepare must run before PinComplete, because every branch reads
 * Parameter. Subclasses decide what happens after a successful save.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using System;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.Models.API.ElevatePermissions;

namespace SelvaVan.Core.ViewModels.Login
{
    public abstract class BasePINConfirmationViewModel : PINViewModel, IMvxViewModel<LoginOptionParameters>
    {
        protected readonly ISecureStorageService _secureStorageService;
        protected readonly ISettings _settings;
        protected readonly ILoginService _loginService;

        /// <summary>
        /// Set by Prepare; it holds the PIN to match and keeps the elevation token across repeated
        /// attempts on this screen.
        /// </summary>
        public LoginOptionParameters Parameter { get; private set; }

        /// <summary>
        /// Called only after the token has been stored; IsLoading is still true here, so
        /// implementations navigate on or clear it.
        /// </summary>
        protected abstract Task PinSavedSuccessfully();

        public BasePINConfirmationViewModel(ISecureStorageService secureStorageService, ISettings settings, ILoginService loginService)
        {
            _secureStorageService = secureStorageService;
            _settings = settings;
            _loginService = loginService;
        }

        public void Prepare(LoginOptionParameters parameter)
        {
            Parameter = parameter;
        }

        protected async override Task PinComplete()
        {
            if (PIN == Parameter.PIN)
            {
                // A token left from an earlier match whose secure save failed is reused, so the
                // server is not contacted again.
                if (Parameter.ElevationToken == null)
                {
                    // The token is set on Parameter before the server call and cleared again if
                    // the call is cancelled, so a later match registers a new one.
                    Parameter.ElevationToken = Guid.NewGuid().ToString();

                    var result =
                        await
                            Load.Post(new SelvaVan.Core.Models.API.ElevatePermissions.Request { ElevationToken = Parameter.ElevationToken })
                                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                .Call(_loginService.SaveSecureID);
                    if (result.IsCancelled)
                    {
                        Alert(StringServices.LocalizedString(StringConstant.ConfirmLeavePINScreenTitle), StringServices.LocalizedString(StringConstant.ConfirmLeavePINScreenMessage));
                        Parameter.ElevationToken = null;
                        return;
                    }
                }

                IsLoading = true;
                // A false result shows an error and clears the loading flag so the user can retry;
                // the token stays on Parameter.
                if (await _secureStorageService.SaveElevationTokenAsync(Parameter.ElevationToken, Parameter.PIN) == false)
                {
                    Alert(StringServices.LocalizedString(StringConstant.AlertErrorMessageTitle), StringServices.LocalizedString(StringConstant.SecurityManagerError));
                    IsLoading = false;
                    return;
                }
                await PinSavedSuccessfully();
            }
            else
            {
                // A mismatch calls WrongPin and then closes this view model; nothing is registered
                // or stored.
                WrongPin();
                await _navigationService.Close(this);
            }
        }
    }
}
