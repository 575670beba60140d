/*
 * Holds one flag, set at construction, recording whether a fingerprint result failed.
 */
namespace SelvaVan.Core.ViewModels.Login
{
    public class PINLoginParameters
    {
		public bool FingerprintResultFailed;

		public PINLoginParameters(bool fingerprintResultFailed)
		{
			FingerprintResultFailed = fingerprintResultFailed;
		}
    }
}
