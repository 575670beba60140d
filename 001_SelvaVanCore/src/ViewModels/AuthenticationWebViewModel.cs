/*
 * Reads the auth token and device id from secure storage into bindable properties once the base
 * web view model has initialized, so a bound web view can use them after Initialize completes.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;

namespace SelvaVan.Core.ViewModels
{
    public class AuthenticationWebViewModel : WebViewModel
    {
        private string _token;

        private string _uniqueId;

        public ISecureStorageService _storage;
        public string Token { get { return _token; } set { SetProperty(ref _token, value); } }

        public string UniqueId { get { return _uniqueId; } set { SetProperty(ref _uniqueId, value); } }

        public AuthenticationWebViewModel(ISecureStorageService storage)
        {
            _storage = storage;
        }

        public override async Task Initialize()
        {
            // Base initialization runs first, so its setup is finished before the stored values
            // are assigned.
            await base.Initialize();

            // The token is stored under the "auth_token" key. The device id uses the
            // AldevoStorageKeys.DeviceId key.
            Token = await _storage.Get("auth_token", null);

            UniqueId = await _storage.Get(AldevoStorageKeys.DeviceId, null);
        }
    }
}
