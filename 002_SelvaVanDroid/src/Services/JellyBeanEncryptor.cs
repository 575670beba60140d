/*
 * Encrypts values under a preferences key with the PBKDF2 encryptor, using a random password kept
 * per key in a separate private preferences file. Encrypt and Decrypt both look the password up
 * first, creating and saving one on first use, and then pass it with the same key to the password
 * encryptor.
 */
using System;
using Android.App;
using Android.Content;
using Java.Security;

namespace SelvaVan.Droid.Services
{
    public sealed class JellyBeanEncryptor : IAndroidEncryptor
    {
        private const string PasswordStore = "PasswordStore";
        private const int PasswordLength = 24;
        private readonly ISharedPreferences _prefs;
        private readonly IPBKDF2Encryptor _passwordEncryptor;

        public JellyBeanEncryptor(IPBKDF2Encryptor encryptor)
        {
            this._prefs = Application.Context.GetSharedPreferences(PasswordStore, FileCreationMode.Private);
            this._passwordEncryptor = encryptor;
        }

        public string Decrypt(string prefsKey)
        {
            string password = this.GetPasswordForKey(prefsKey);
            return this._passwordEncryptor.Decrypt(prefsKey, password);
        }

        public void Encrypt(string prefsKey, string value)
        {
            string password = this.GetPasswordForKey(prefsKey);
            this._passwordEncryptor.Encrypt(prefsKey, value, password);
        }

        /// <summary>
        /// A 24-byte random password encodes to 32 Base64 characters. Calling Decrypt for a key
        /// never encrypted still creates a password here, and the encryptor then returns null for
        /// the missing blob.
        /// </summary>
        private string GetPasswordForKey(string prefsKey)
        {
            string password = this._prefs.GetString(prefsKey, null);

            if (password == null)
            {
                SecureRandom secureRandom = new SecureRandom();
                byte[] passwordBytes = new byte[PasswordLength];

                secureRandom.NextBytes(passwordBytes);

                password = Convert.ToBase64String(passwordBytes);
                this._prefs.Edit().PutString(prefsKey, password).Apply();
            }

            return password;
        }
    }

}
