/*
 * Anything that can be told to drop its state through one Invalidate call.
 */
namespace SelvaVan.Core.Services
{
    public interface IInvalidatable
    {
        void Invalidate();
    }
}
