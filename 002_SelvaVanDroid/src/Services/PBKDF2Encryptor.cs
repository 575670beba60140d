/*
 * Encrypts a string with an AES key derived from a caller-supplied password. Encrypt draws a
 * random salt and IV, derives a 256-bit key with PBKDF2, encrypts in AES/CBC and stores
 * ciphertext, salt and IV together through ICryptoStore. Decrypt fetches those three parts and
 * repeats the derivation with the stored salt, so the same password reproduces the same key.
 */
using System;
using System.Text;

using Java.Security;
using Java.Security.Spec;
using Javax.Crypto;
using Javax.Crypto.Spec;

namespace SelvaVan.Droid.Services
{
    public class PBKDF2Encryptor : IPBKDF2Encryptor
    {

        private const int IterationCount = 10000;
        private const int KeyLength = 256;
        /// <summary>
        /// 256 / 8 gives a 32-byte salt.
        /// </summary>
        private const int SaltLength = KeyLength / 8; // same size as key output

        private readonly ICryptoStore _cryptoStore;

        public PBKDF2Encryptor(ICryptoStore store)
        {
            this._cryptoStore = store;
        }

        private ISecretKey DerivePBKDF2(byte[] salt, string password)
        {
            try
            {
                // 10000 HMAC-SHA1 rounds produce 256 bits, which are wrapped as an AES key; the
                // same password and salt always give the same key.
                IKeySpec keySpec = new PBEKeySpec(password.ToCharArray(), salt, IterationCount, KeyLength);
                SecretKeyFactory keyFactory = SecretKeyFactory.GetInstance("PBKDF2WithHmacSHA1");

                IKey tmp = keyFactory.GenerateSecret(keySpec);
                return new SecretKeySpec(tmp.GetEncoded(), "AES");

            }
            catch (GeneralSecurityException gse)
            {
                throw new InvalidOperationException("Failed to derive PBEKey.", gse);
            }
        }


        public void Encrypt(string prefsKey, string value, string password)
        {
            SecureRandom secureRandom = new SecureRandom();

            // Create salt for derivation
            byte[] salt = new byte[SaltLength];
            secureRandom.NextBytes(salt);

            // Derive encryption key
            ISecretKey encryptionKey = this.DerivePBKDF2(salt, password);

            // Encrypt with AES
            Cipher cipher = Cipher.GetInstance("AES/CBC/PKCS5Padding");

            // BlockSize is 16 for AES, so the IV is 16 random bytes.
            byte[] ivBytes = new byte[cipher.BlockSize];
            secureRandom.NextBytes(ivBytes);
            IvParameterSpec ivParams = new IvParameterSpec(ivBytes);

            cipher.Init(CipherMode.EncryptMode, encryptionKey, ivParams);
            byte[] encrypted = cipher.DoFinal(Encoding.UTF8.GetBytes(value));

            this._cryptoStore.StoreWithParams(prefsKey, encrypted, salt, ivBytes);
        }

        public string Decrypt(string prefsKey, string password)
        {
            var blob = this._cryptoStore.FetchWithSaltAndIV(prefsKey);

            // Returns null when nothing is stored under the key.
            if (blob == null)
            {
                return null;
            }

            ISecretKey encryptionKey = this.DerivePBKDF2(blob.Salt, password);

            // Decrypt with AES
            Cipher cipher = Cipher.GetInstance("AES/CBC/PKCS5Padding");
            IvParameterSpec ivParams = new IvParameterSpec(blob.IV);

            cipher.Init(CipherMode.DecryptMode, encryptionKey, ivParams);
            byte[] decrypted = cipher.DoFinal(blob.Encrypted);
            return Encoding.UTF8.GetString(decrypted);
        }


    }
}
