/*
 * Names the two sides of a check; Front is the default value.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public enum CheckSide
    {
        Front,
        Back
    }
}
