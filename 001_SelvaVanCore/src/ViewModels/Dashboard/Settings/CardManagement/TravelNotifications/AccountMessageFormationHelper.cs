namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
    /// <summary>
    /// Pieces shared by the texts built around transaction dates.
    /// </summary>
    public static class AccountMessageFormationHelper
    {
        /// <summary>
        /// Stands between a date and its weekday, e.g. "Mar 05 - Tue".
        /// </summary>
        public const string TransactionDateSeparator = "-";
    }
}
