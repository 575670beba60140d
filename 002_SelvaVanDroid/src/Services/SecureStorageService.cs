/*
 * Stores encrypted string values by key on Android and manages an elevation token that is
 * protected by fingerprint or by PIN. General Get and Put calls run on the thread pool and go
 * through IAndroidEncryptor under one lock, so they happen one at a time. The elevation token is
 * kept under one of two fixed keys. The fingerprint key needs the encryptor to be a
 * MarshmallowEncryptor, while the PIN key goes through the PBKDF2 encryptor with the PIN. Clear
 * methods remove entries from the crypto store directly.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core;
using Android.OS;
using Android.Content;

namespace SelvaVan.Droid.Services
{
    public sealed class SecureStorageService : ISecureStorageService
    {
        /// <summary>
        /// Separate storage keys let a PIN-protected token and a fingerprint-protected token exist
        /// independently.
        /// </summary>
        private const string KeyElevationTokenPIN = "com.aldevo.banking.mobile.ElevationTokenPIN";
        private const string KeyElevationTokenFingerprint = "com.aldevo.banking.mobile.ElevationTokenFingerprint";
        private readonly IPBKDF2Encryptor _passwordEncryptor;

        private readonly IAndroidEncryptor _encryptor;
        private readonly ICryptoStore _cryptoStore;
        /// <summary>
        /// Serialises encryptor access for Get and Put, which run on thread-pool threads.
        /// </summary>
        private readonly object _locker = new object();

        public SecureStorageService(
            IAndroidEncryptor encryptor,
            IPBKDF2Encryptor pbkdf2Encryptor,
            ICryptoStore cryptoStore)
        {
            _encryptor = encryptor;
            _passwordEncryptor = pbkdf2Encryptor;
            _cryptoStore = cryptoStore;
        }

        public bool ElevationTokenExists
        {
            // True if either form of the token has been stored, without decrypting anything.
            get { return _cryptoStore.ContainsKey(KeyElevationTokenPIN) || _cryptoStore.ContainsKey(KeyElevationTokenFingerprint); }
        }

        /// <summary>
        /// Held only in memory and not read from or written to the crypto store here.
        /// </summary>
        public Guid ElevationToken { get; set; }

        public Task<string> Get(string key, string defaultValue = null)
        {
            return Task.Run(() => InternalGet(key, defaultValue));
        }

        private string InternalGet(string key, string defaultValue = null)
        {
            lock (_locker)
            {
                // A null result from Decrypt, such as for a missing key, yields the caller's
                // default.
                return _encryptor.Decrypt(key) ?? defaultValue;
            }
        }

        public Task Put(string key, string val)
        {
            return Task.Run(() => { InternalPut(key, val); });
        }

        private void InternalPut(string key, string val)
        {
            lock (_locker)
            {
                // A null value is stored as an empty string rather than skipped.
                _encryptor.Encrypt(key, val ?? "");
            }
        }

        public async Task<FingerprintResult> GetElevationTokenWithFingerAsync()
        {
            try
            {
                // Only GeneralSecurityException is turned into a Failed status. The fingerprint
                // prompt flow lives inside MarshmallowEncryptor.
                return await (_encryptor as MarshmallowEncryptor).DecryptWithFingerprint(KeyElevationTokenFingerprint);
            }
            catch (Java.Security.GeneralSecurityException ex)
            {
                ex.PrintStackTrace();
                return new FingerprintResult(FingerprintResult.FingerprintStatus.Failed);
            }
        }

        public async Task<Result<string>> GetElevationTokenWithPINAsync(string PIN)
        {
            try
            {
                // PBKDF2 key derivation runs on the thread pool, and the decrypted string is
                // wrapped in a Result.
                return await Task.Run(() =>
                    Result.From(
                    _passwordEncryptor.Decrypt(KeyElevationTokenPIN, PIN)));
            }
            catch (Java.Security.GeneralSecurityException ex)
            {
                ex.PrintStackTrace();
                return Result.FromErrorMessage<string>(ex.Message);
            }
        }

        /// <summary>
        /// A null PIN selects fingerprint protection, and any other PIN selects PBKDF2 protection.
        /// </summary>
        public async Task<bool> SaveElevationTokenAsync(string elevationToken, string PIN = null)
        {
            if (PIN == null)
            {
                try
                {
                    MarshmallowEncryptor mEncrpytor = _encryptor as MarshmallowEncryptor;
                    // Returns false when the encryptor is not a MarshmallowEncryptor, because only
                    // that type offers fingerprint encryption.
                    if (mEncrpytor == null) return false;

                    return await mEncrpytor
                        .EncryptWithFingerprint(KeyElevationTokenFingerprint, elevationToken)
                        .ConfigureAwait(false);
                }
                catch (Java.Security.GeneralSecurityException ex)
                {
                    ex.PrintStackTrace();
                    return false;
                }
            }
            else
            {
                try
                {
                    await Task
                        .Run(() => _passwordEncryptor.Encrypt(KeyElevationTokenPIN, elevationToken, PIN))
                        .ConfigureAwait(false);
                    // Reached only if Encrypt completes without throwing.
                    return true;
                }
                catch (Java.Security.GeneralSecurityException ex)
                {
                    ex.PrintStackTrace();
                    return false;
                }
            }
        }

        public void Clear(string key)
        {
            _cryptoStore.Clear(key);
        }

        public void ClearFingerprintElevationToken()
        {
            _cryptoStore.Clear(KeyElevationTokenFingerprint);
        }

        public void ClearPINElevationToken()
        {
            _cryptoStore.Clear(KeyElevationTokenPIN);
        }
    }
}
