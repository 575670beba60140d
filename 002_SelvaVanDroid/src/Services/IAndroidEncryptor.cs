
/*
 * Stores a string encrypted under a preferences key and returns it decrypted.
 */
namespace SelvaVan.Droid.Services
{
	public interface IAndroidEncryptor
	{
		void Encrypt(string prefsKey, string value);
		string Decrypt(string prefsKey);
	}
}
