/*
 * Exposes one read-only description string for an account used as a source.
 */
namespace SelvaVan.Core.ViewModels.Table
{
    public interface IFromAccount
    {
        string FromDescription { get; }
    }
}
