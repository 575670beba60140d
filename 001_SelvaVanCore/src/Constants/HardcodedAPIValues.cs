namespace SelvaVan.Core.Constants
{
    /// <summary>
    /// Phone numbers and the feedback e-mail shown in the app rather than fetched from the API.
    /// </summary>
    public static class HardcodedAPIValues
    {
        //Activate Card/Set PIN Phone Number
        public const string ActivateSetPINPhoneNumber = "1-800-555-0100";

        //Customer Service Phone Number
        public const string CustomerServicePhoneNumber = "1-800-555-0199";

        //App feedback e-mail
        public const string GeneralFeedbackEmailAddress = "feedback@creditunion.example";
        public const string GeneralFeedbackSubject = "SelvaVan App Feedback";
    }
}
