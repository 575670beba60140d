/*
 * Reports whether a fingerprint is available and which BiometricType is supported.
 */
namespace SelvaVan.Core.Services
{
    public interface IFingerprintService
    {
        bool HasFingerprint { get; }

        BiometricType SupportedBiometricType { get; }
    }
}
