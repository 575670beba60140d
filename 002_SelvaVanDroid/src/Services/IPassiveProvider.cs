/*
 * Exposes a single instance of the given type through a getter.
 */
namespace SelvaVan.Droid.Services
{
    public interface IPassiveProvider<TObject>
    {
        TObject Instance { get; }
    }
}
