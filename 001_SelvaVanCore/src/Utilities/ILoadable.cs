/*
 * Declares a settable IsLoading flag for objects that report a busy state.
 */
namespace SelvaVan.Core.Utilities
{
    public interface ILoadable
    {
        bool IsLoading { get; set; }
    }
}
