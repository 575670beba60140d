using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// Holds the pending runtime-permission request: the permission services register a source
    /// before asking, and the activity completes it from its permission result callback.
    /// </summary>
    public interface IRequestPermissionProvider : IPassiveProvider<TaskCompletionSource<Android.Content.PM.Permission>>, IRegistrable<TaskCompletionSource<Android.Content.PM.Permission>>
    {
    }
}
