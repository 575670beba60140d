/*
 * Clears the stored user id, username, password, fingerprint and elevation flag from secure
 * storage in one call, along with the fingerprint and PIN elevation tokens through their own clear
 * methods.
 */
using SelvaVan.Core.Models;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace SelvaVan.Core.Services
{
    public static class SecureStorageExtensions
    {
        public static void ClearAll(this ISecureStorageService service)
        {
            service.Clear(SecureKeys.UserId);
            service.Clear(SecureKeys.Username);
            service.ClearFingerprintElevationToken();
            service.Clear(SecureKeys.Password);
            service.Clear(SecureKeys.Fingerprint);
            service.ClearPINElevationToken();
            service.Clear(SecureKeys.IsElevated);
        }
    }
}
