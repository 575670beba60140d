/*
 * Biometric kind a device offers; None is first, so it is the default.
 */
namespace SelvaVan.Core.Services
{
    public enum BiometricType
    {
        None,
        Fingerprint,
        Face
    }
}
