/*
 * Key-value storage plus an elevation token that can be saved with an optional PIN and read back
 * with a PIN or a fingerprint.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.Services
{
    // PURPOSE: Provide easy access to the underlying platform's
    // secure storage mechanism.
    public interface ISecureStorageService
    {
        bool ElevationTokenExists { get; }

        /// <summary>
        /// Reading with a PIN yields Result&lt;string&gt;, while the fingerprint path yields its
        /// own FingerprintResult type.
        /// </summary>
        Task<Result<string>> GetElevationTokenWithPINAsync(string PIN);

        Task<FingerprintResult> GetElevationTokenWithFingerAsync();

        /// <summary>
        /// PIN defaults to null, so a call may save the token without a PIN.
        /// </summary>
        Task<bool> SaveElevationTokenAsync(string elevationToken, string PIN = null);

        Task Put(string key, string val);

        Task<string> Get(string key, string defaultValue = null);

        void Clear(string key);

        /// <summary>
        /// The fingerprint and PIN copies of the token are cleared by separate calls.
        /// </summary>
        void ClearFingerprintElevationToken();

        void ClearPINElevationToken();
    }
}
