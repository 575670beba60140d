/*
 * Exposes the current camera permission and an async request that yields the resulting
 * CameraPermission.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.Services
{
    public interface ICameraPermissionService
    {
        CameraPermission Permission { get;}
        Task<CameraPermission> RequestPermissionAsync();
    }
}
