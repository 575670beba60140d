/*
 * Exposes one read-only description string for an account used as a destination.
 */
namespace SelvaVan.Core.ViewModels.Table
{
    public interface IToAccount
    {
        string ToDescription { get; }
    }
}
