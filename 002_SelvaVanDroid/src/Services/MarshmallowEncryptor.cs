/*
 * Protects string values with keys held in the Android Keystore. Encrypt and Decrypt use an AES
 * key in CBC mode and keep ciphertext and IV through ICryptoStore as a two-part entry. The
 * fingerprint methods use an RSA pair whose private key needs user authentication:
 * EncryptWithFingerprint encrypts with the public key and stores one part, while
 * DecryptWithFingerprint hands an RSA decrypt cipher to LoginActivity, waits for the prompt
 * outcome and then decrypts with that same cipher.
 */
using System;
using System.Text;

using Android.Security.Keystore;
using Android.Util;
using Java.IO;
using Java.Security;
using Java.Security.Spec;
using Javax.Crypto;
using Javax.Crypto.Spec;

using SelvaVan.Core.Services;
using MvvmCross.Platform;
using SelvaVan.Droid.Activities.Login;
using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
    public sealed class MarshmallowEncryptor : IAndroidEncryptor
    {

        private const string KeyStoreName = "AndroidKeyStore";
        private const string AliasSymmetric = "key_symmetric_aes";
        private const string AliasAsymmetric = "key_asymmetric_rsa";
        private readonly ICryptoStore _cryptoStore;
        /// <summary>
        /// The AndroidKeyStore provider must be loaded with a null parameter, as the constructor
        /// does, before aliases can be looked up.
        /// </summary>
        private readonly KeyStore _keyStore;

        /// <summary>
        /// Static and shared by all instances; each CreateCipher or CreateCipherPair call
        /// re-initializes it, so a returned cipher keeps its mode and key only until the next such
        /// call.
        /// </summary>
        private static Cipher _cipherAes;
        private static Cipher _cipherRsa;
        private static KeyGenerator _keyGen;
        private static KeyPairGenerator _keyPairGen;

        /// <exception cref="KeyStoreException"></exception>
        /// <exception cref="CertificateException"></exception>
        /// <exception cref="NoSuchAlgorithmException"></exception>
        /// <exception cref="IOException"></exception>
        public MarshmallowEncryptor(ICryptoStore store)
        {
            this._cryptoStore = store;

            // Load the devices Android Keystore
            this._keyStore = KeyStore.GetInstance(KeyStoreName);
            this._keyStore.Load(null);
        }

        /// <summary>
        /// Returns null when nothing is stored for the key and also when any step throws, including
        /// decryption after the key was replaced; the failure is only logged.
        /// </summary>
        public string Decrypt(string prefsKey)
        {
            string resultString;

            try
            {
                var blob = this._cryptoStore.FetchWithIV(prefsKey);

                if (blob == null)
                {
                    return null;
                }

                var ivSpec = new IvParameterSpec(blob.IV);
                // Decryption must reuse the IV saved by Encrypt, because CBC output depends on it.
                Cipher cipher = this.CreateCipher(prefsKey, CipherMode.DecryptMode, ivSpec);

                var bytes = cipher.DoFinal(blob.Encrypted);
                resultString = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception ex)
            {
                Log.Warn("MarshmallowEncryptor", "Failed to decrypt value for key " + prefsKey + " : " + ex.Message);
                return null;
            }

            return resultString;
        }

        /// <summary>
        /// Only security and encoding exceptions are wrapped in InvalidOperationException; other
        /// exceptions propagate unchanged.
        /// </summary>
        public void Encrypt(string prefsKey, string value)
        {
            try
            {
                Cipher cipher = this.CreateCipher(prefsKey, CipherMode.EncryptMode, null);
                byte[] bytes = cipher.DoFinal(Encoding.UTF8.GetBytes(value));

                // GetIV returns the IV the keystore chose during Init, and it is saved beside the
                // ciphertext for Decrypt.
                this._cryptoStore.StoreWithParams(prefsKey, bytes, cipher.GetIV());
            }
            catch (Exception ex) when (ex is GeneralSecurityException || ex is UnsupportedEncodingException)
            {
                throw new InvalidOperationException("Failed to encrypt value with AES.", ex);
            }
        }

        /// <exception cref="IOException"></exception>
        /// <exception cref="KeyStoreException"></exception>
        /// <exception cref="CertificateException"></exception>
        /// <exception cref="NoSuchAlgorithmException"></exception>
        private Cipher CreateCipher(string prefsKey, CipherMode cipherMode, IvParameterSpec spec, bool retry = true)
        {
            // Gets or creates the AES key, then initializes the shared AES/CBC/PKCS7Padding
            // cipher; the key was generated for only this block mode and padding.
            IKey key = this.GetKey();

            try
            {
                if (_cipherAes == null)
                {
                    _cipherAes = Cipher.GetInstance("AES/CBC/PKCS7Padding");
                }

                if (cipherMode == CipherMode.EncryptMode)
                {
                    // Encryption gets no IV so the keystore generates a fresh one per call;
                    // decryption must be given the stored IV.
                    _cipherAes.Init(cipherMode, key);
                }
                else
                {
                    _cipherAes.Init(cipherMode, key, spec);
                }
            }
            catch (Android.Security.Keystore.KeyPermanentlyInvalidatedException e)
            {
                // The key can no longer be used, so its entry is deleted along with the value
                // stored under prefsKey, since that value cannot be decrypted with any new key.
                Log.Debug("MarshmallowEncryptor", "The key was invalidated, creating a new key.");
                this._keyStore.DeleteEntry(AliasSymmetric);
                this._cryptoStore.Clear(prefsKey);

                // The single retry runs with retry false: GetKey creates a new AES key and the
                // shared cipher is re-initialized, which is what the return below hands back; a
                // second invalidation throws.
                if (retry)
                {
                    //Retry and let it attempt to clear the cipher again.
                    this.CreateCipher(prefsKey, cipherMode, spec, false);
                }
                else
                {
                    throw new Exception("Could not create the cipher for fingerprint authentication.", e);
                }
            }

            return _cipherAes;
        }


        /// <summary>
        /// Works like CreateCipher for the RSA alias, with the private key for decryption and a
        /// public key for encryption, and no IV since ECB uses none.
        /// </summary>
        private Cipher CreateCipherPair(string prefsKey, CipherMode cipherMode, bool retry = true)
        {
            IKey key = this.GetKeyPair(cipherMode);

            try
            {
                if (_cipherRsa == null)
                {
                    _cipherRsa = Cipher.GetInstance("RSA/ECB/PKCS1Padding");
                }

                _cipherRsa.Init(cipherMode, key);
            }
            catch (Android.Security.Keystore.KeyPermanentlyInvalidatedException e)
            {
                Log.Debug("MarshmallowEncryptor", "The key was invalidated, creating a new key.");
                this._keyStore.DeleteEntry(AliasAsymmetric);
                this._cryptoStore.Clear(prefsKey);

                if (retry)
                {
                    //Retry and let it attempt to clear the cipher again.
                    this.CreateCipherPair(prefsKey, cipherMode, false);
                }
                else
                {
                    throw new Exception("Could not create the cipher for fingerprint authentication.", e);
                }
            }

            return _cipherRsa;
        }

        /// <exception cref="KeyStoreException"></exception>
        /// <exception cref="CertificateException"></exception>
        /// <exception cref="NoSuchAlgorithmException"></exception>
        /// <exception cref="IOException"></exception>
        private IKey GetKey()
        {
            // Creates the AES key on first use; once the entry has been deleted, values encrypted
            // with the old key no longer decrypt.
            if (!this._keyStore.IsKeyEntry(AliasSymmetric))
            {
                this.CreateKey();
            }

            return this._keyStore.GetKey(AliasSymmetric, null);
        }

        private IKey GetKeyPair(CipherMode cipherMode)
        {
            if (!this._keyStore.IsKeyEntry(AliasAsymmetric))
            {
                this.CreateKeyPair();
            }

            // Private key only available in permanent storage, not memory.
            if (cipherMode == CipherMode.DecryptMode)
            {
                return this._keyStore.GetKey(AliasAsymmetric, null);
            }

            // Public key is in memory
            var rsaCert = this._keyStore.GetCertificate(AliasAsymmetric);
            var key = rsaCert.PublicKey;

            // Rebuilds the certificate's public key from its X.509 encoding with KeyFactory,
            // giving a plain public key object for the encrypt cipher.
            return KeyFactory.GetInstance(key.Algorithm).GeneratePublic(new X509EncodedKeySpec(key.GetEncoded()));
        }

        /// <summary>
        /// Returns Cancelled without prompting while the screen is off or when no LoginActivity is
        /// on top; otherwise the decrypted text, the prompt's own non-success status, or Failed.
        /// </summary>
        public async Task<FingerprintResult> DecryptWithFingerprint(string prefsKey)
        {
            try
            {
                if (!Mvx.Resolve<IScreenListener>().ScreenOn)
                {
                    return new FingerprintResult(FingerprintResult.FingerprintStatus.Cancelled);
                }

                var activity = Mvx.Resolve<MvvmCross.Platform.Droid.Platform.IMvxAndroidCurrentTopActivity>().Activity as LoginActivity;

                // Without a LoginActivity on top no prompt can be shown, so the result is Cancelled.
                if (activity == null)
                {
                    return new FingerprintResult(FingerprintResult.FingerprintStatus.Cancelled);
                }

                // AuthenticateFingerprint receives tcs and the cipher; the method resumes when the
                // activity sets a FingerprintCipherResult, and only a Success status leads on to
                // DoFinal with that cipher.
                var tcs = new TaskCompletionSource<FingerprintCipherResult>();
                // If the RSA key was invalidated, this already clears the stored value, so after
                // the prompt Fetch returns null and the result is Failed.
                Cipher cipher = this.CreateCipherPair(prefsKey, CipherMode.DecryptMode, true);
                activity?.AuthenticateFingerprint(tcs, cipher);

                var fpCipherResult = await tcs.Task;
                if (fpCipherResult.Status != FingerprintResult.FingerprintStatus.Success)
                {
                    return new FingerprintResult(fpCipherResult.Status);
                }

                // Reads the single part written by EncryptWithFingerprint.
                var toDecrypt = _cryptoStore.Fetch(prefsKey);

                if (toDecrypt == null)
                {
                    return new FingerprintResult(FingerprintResult.FingerprintStatus.Failed);
                }

                byte[] bytes = cipher.DoFinal(toDecrypt);
                var decrypted = Encoding.UTF8.GetString(bytes);

                return new FingerprintResult(decrypted);
            }
            catch (Exception e)
            {
                // IllegalBlockSizeException is handled as an invalidated key: the RSA pair and
                // stored value are removed so a later EncryptWithFingerprint starts with a new
                // pair, and Failed is returned when no value remains under prefsKey.
                if (e is IllegalBlockSizeException)
                {
                    Log.Debug("MarshmallowEncryptor", "The key was invalidated, creating a new key.");
                    this._keyStore.DeleteEntry(AliasAsymmetric);
                    this._cryptoStore.Clear(prefsKey);
                    try
                    {
                        Cipher cipher = this.CreateCipherPair(prefsKey, CipherMode.DecryptMode, true);
                        var toDecrypt = _cryptoStore.Fetch(prefsKey);

                        if (toDecrypt == null)
                        {
                            return new FingerprintResult(FingerprintResult.FingerprintStatus.Failed);
                        }

                        byte[] bytes = cipher.DoFinal(toDecrypt);
                        var decrypted = Encoding.UTF8.GetString(bytes);
                        return new FingerprintResult(decrypted);
                    }
                    catch (Exception e2)
                    {
                        Log.Debug("MarshmallowEncryptor", "Failed to decrypt value for key with fingerprint " + prefsKey + " : " + e2.Message);
                        return new FingerprintResult(FingerprintResult.FingerprintStatus.Failed);
                    }
                }
                // Any other exception, including one raised through the prompt task, is logged and
                // reported as Failed.
                Log.Debug("MarshmallowEncryptor", "Failed to decrypt value for key with fingerprint " + prefsKey + " : " + e.Message);
                return new FingerprintResult(FingerprintResult.FingerprintStatus.Failed);
            }
        }

        /// <summary>
        /// Needs no fingerprint prompt because only the public key is used. With the keystore's
        /// default 2048-bit RSA key, PKCS#1 padding takes at most 245 bytes of UTF-8 input; longer
        /// values make DoFinal throw, which is logged and returned as a completed false task.
        /// </summary>
        public Task<bool> EncryptWithFingerprint(string prefsKey, string value)
        {
            try
            {
                Cipher cipher = this.CreateCipherPair(prefsKey, CipherMode.EncryptMode);
                byte[] bytes = cipher.DoFinal(Encoding.UTF8.GetBytes(value));

                this._cryptoStore.Store(prefsKey, bytes);

                return Task.FromResult(true);
            }
            catch (Exception ex)
            {
                Log.Debug("MarshmallowEncryptor", "Failed to encrypt value for key with fingerprint " + prefsKey + " : " + ex.Message);

                return Task.FromResult(false);
            }
        }

        /// <exception cref="KeyStoreException"></exception>
        /// <exception cref="CertificateException"></exception>
        /// <exception cref="NoSuchAlgorithmException"></exception>
        /// <exception cref="IOException"></exception>
        private void CreateKey()
        {
            // Generators are created once per process and kept in static fields.
            if (_keyGen == null)
            {
                _keyGen = KeyGenerator.GetInstance("AES", KeyStoreName);
            }

            // Generates only when the alias is missing or holds no key, so an existing key is
            // never replaced here.
            if (!this._keyStore.ContainsAlias(AliasSymmetric) || this._keyStore.GetKey(AliasSymmetric, null) == null)
            {
                // The key is limited to CBC with PKCS7Padding in both directions, matching the
                // transformation used in CreateCipher.
                var keySpec = new KeyGenParameterSpec.Builder(AliasSymmetric, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                    .SetBlockModes("CBC")
                    .SetEncryptionPaddings("PKCS7Padding")
                    .Build();

                _keyGen.Init(keySpec);
                _keyGen.GenerateKey();
            }
        }

        private void CreateKeyPair()
        {
            if (_keyPairGen == null)
            {
                _keyPairGen = KeyPairGenerator.GetInstance("RSA", KeyStoreName);
            }

            if (!this._keyStore.ContainsAlias(AliasAsymmetric) || this._keyStore.GetKey(AliasAsymmetric, null) == null)
            {
                // Requiring user authentication makes private-key decryption depend on a
                // successful fingerprint prompt, and the keystore can invalidate such keys when
                // fingerprints are newly enrolled, which shows up as
                // KeyPermanentlyInvalidatedException.
                var builder = new KeyGenParameterSpec.Builder(AliasAsymmetric, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                    .SetBlockModes("ECB")
                    .SetEncryptionPaddings("PKCS1Padding")
                    .SetUserAuthenticationRequired(true);

                _keyPairGen.Initialize(builder.Build());
                _keyPairGen.GenerateKeyPair();
            }
        }
    }
}
