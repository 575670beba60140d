/*
 * Persists byte arrays as Base64 text in a private SharedPreferences file, one string per key.
 * Store writes a single part, and the StoreWithParams overloads join the ciphertext with the IV,
 * or with the salt and IV, using a separator character; FetchWithIV and FetchWithSaltAndIV split
 * the string back in that same order into a CryptoBlob. A value must be read with the fetch that
 * matches how it was written.
 */
using System;
using Android.App;
using Android.Content;

namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// Holds decoded ciphertext and its IV; Salt stays null when the two-argument constructor is
    /// used, as FetchWithIV does.
    /// </summary>
    public class CryptoBlob
    {
        public readonly byte[] Encrypted;
        public readonly byte[] Salt;
        public readonly byte[] IV;
        public CryptoBlob(byte[] encrypted, byte[] iv)
        {
            this.Encrypted = encrypted;
            this.IV = iv;
        }

        /// <summary>
        /// The argument order here is encrypted, iv, salt, while the stored string order is
        /// encrypted, salt, iv.
        /// </summary>
        public CryptoBlob(byte[] encrypted, byte[] iv, byte[] salt)
            : this(encrypted, iv)
        {
            this.Salt = salt;
        }
    }

    public class CryptoStore : ICryptoStore
    {
        private const string SharedPreferencesName = "CryptoStore";
        private readonly ISharedPreferences _prefs;

        public CryptoStore()
        {
            // Uses the application context so no activity is held; every instance opens the same
            // file name.
            this._prefs = Application.Context.GetSharedPreferences(SharedPreferencesName, FileCreationMode.Private);
        }

        public void Store(string prefsKey, byte[] encrypted)
        {
            string data = Convert.ToBase64String(encrypted);
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a following Fetch already sees the value.
            this._prefs.Edit().PutString(prefsKey, data).Apply();
        }

        public void StoreWithParams(string prefsKey, byte[] encrypted, byte[] salt, byte[] iv)
        {
            // Layout is ciphertext, separator, salt, separator, IV; FetchWithSaltAndIV relies on
            // this order.
            string data = Convert.ToBase64String(encrypted) +
                '\x005D' + Convert.ToBase64String(salt) +
                '\x005D' + Convert.ToBase64String(iv);

            this._prefs.Edit().PutString(prefsKey, data).Apply();
        }
        public void StoreWithParams(string prefsKey, byte[] encrypted, byte[] iv)
        {
            string data = Convert.ToBase64String(encrypted) +
                '\x005D' + Convert.ToBase64String(iv);

            this._prefs.Edit().PutString(prefsKey, data).Apply();
        }



        public byte[] Fetch(string prefsKey)
        {
            string data = this._prefs.GetString(prefsKey, null);

            if (data == null)
            {
                return null;
            }

            return Convert.FromBase64String(data);
        }

        public CryptoBlob FetchWithSaltAndIV(string prefsKey)
        {
            string data = this._prefs.GetString(prefsKey, null);

            if (data == null)
            {
                return null;
            }

            // Expects three parts; an entry written by the two-part overload makes dataParts[2]
            // throw IndexOutOfRangeException.
            string[] dataParts = data.Split(new[] { '\x005D' });

            byte[] encrypted = Convert.FromBase64String(dataParts[0]);
            byte[] salt = Convert.FromBase64String(dataParts[1]);
            byte[] iv = Convert.FromBase64String(dataParts[2]);

            return new CryptoBlob(encrypted, iv, salt);
        }

        public CryptoBlob FetchWithIV(string prefsKey)
        {
            string data = this._prefs.GetString(prefsKey, null);

            if (data == null)
            {
                return null;
            }

            // Reads parts 0 and 1 only, matching the two-part StoreWithParams overload.
            string[] dataParts = data.Split(new[] { '\x005D' });

            byte[] encrypted = Convert.FromBase64String(dataParts[0]);
            byte[] iv = Convert.FromBase64String(dataParts[1]);

            return new CryptoBlob(encrypted, iv);
        }

        public void Clear(string key)
        {
            this._prefs.Edit().Remove(key).Apply();
        }

        public void ClearAll()
        {
            this._prefs.Edit().Clear().Apply();
        }

        public bool ContainsKey(string key)
        {
            return this._prefs.Contains(key);
        }
    }
}
