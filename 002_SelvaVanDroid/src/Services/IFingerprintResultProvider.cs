using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// Holds the pending fingerprint prompt: the login screen registers a source before showing
    /// the dialog, and the dialog completes it with the cipher result.
    /// </summary>
    public interface IFingerprintResultProvider : IPassiveProvider<TaskCompletionSource<FingerprintCipherResult>>, IRegistrable<TaskCompletionSource<FingerprintCipherResult>>
    {
    }
}
