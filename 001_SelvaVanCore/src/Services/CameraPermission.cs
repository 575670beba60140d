/*
 * Camera permission outcome; Granted is first, so default(CameraPermission) is Granted, not
 * Unknown.
 */
namespace SelvaVan.Core.Services
{
    public enum CameraPermission
    {
        Granted,
        Denied,
        Unknown
    }
}
