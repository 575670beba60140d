namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Codes sent to the API to select an operation.
    /// </summary>
    public static class APIKeys
    {
        //OP KEY FUNCTION - Credit Card View Details
        public const string CreditDeliveryOptionsKey = "JCC";
    }
}
