namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Phone numbers shown in the app rather than fetched from the API.
    /// </summary>
    public static class HardcodedAPIValues
    {
        //Activate Card/Set PIN Phone Number
        public const string ActivateSetPINPhoneNumber = "1-800-555-0100";

        //Customer Service Phone Number
        public const string CustomerServicePhoneNumber = "1-800-555-0199";
    }
}
