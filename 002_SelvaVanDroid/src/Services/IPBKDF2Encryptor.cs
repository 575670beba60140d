/*
 * Stores and reads back a string encrypted under a preferences key with a caller's password.
 */
namespace SelvaVan.Droid.Services
{
    public interface IPBKDF2Encryptor
    {
        void Encrypt(string prefsKey, string value, string password);

        string Decrypt(string prefsKey, string password);
    }
}
