using Android.Support.V4.App;

namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// The dashboard's tab fragments by type: each tab fragment registers itself while it lives,
    /// so the presenter can nest detail screens inside it.
    /// </summary>
    public interface IDashboardFragmentProvider : ITypedProvider<Fragment>, IRegistrable<Fragment>
    {
    }
}
