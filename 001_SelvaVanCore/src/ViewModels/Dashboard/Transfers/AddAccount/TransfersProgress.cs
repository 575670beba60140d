namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    /// <summary>
    /// Progress bar positions, as fractions of the bar, where add-account steps start: the member's
    /// last name is the third of four membership steps, and the bank routing step starts at 0.18.
    /// </summary>
    public static class TransfersProgress
    {
        public const float MemberLastName = 0.75f;
        public const float BankRouting = 0.18f;
    }
}
