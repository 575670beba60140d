/*
 * Keeps encrypted byte blobs under preference keys. A blob is stored alone, with salt and IV, or
 * with an IV only, and read back as raw bytes or as a CryptoBlob. Keys can be tested, and cleared
 * one at a time or all at once.
 */
namespace SelvaVan.Droid.Services
{
    public interface ICryptoStore
    {
        /// <summary>
        /// Stores an encrypted blob
        /// </summary>
        void Store(string prefsKey, byte[] encrypted);

        void StoreWithParams(string prefsKey, byte[] encrypted, byte[] salt, byte[] iv);

        void StoreWithParams(string prefsKey, byte[] encrypted, byte[] iv);

        byte[] Fetch(string prefsKey);

        CryptoBlob FetchWithSaltAndIV(string prefsKey);

        CryptoBlob FetchWithIV(string prefsKey);

        void Clear(string key);

        void ClearAll();

        bool ContainsKey(string key);
    }
}
