namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    /// <summary>
    /// Marks a row of the account detail list (headers and transaction rows).
    /// </summary>
    public interface IAccountDetailRow
    {
    }
}
