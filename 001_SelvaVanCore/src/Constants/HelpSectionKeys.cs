/*
 * Holds upper-case section codes for help content, one string constant per topic such as ATMs,
 * bill pay or transfers.
 */
namespace SelvaVan.Core.Constants
{
    public static class HelpSectionKeys
    {
        /// <summary>
        /// The first three codes share the ACCOUNTOVERVIEW_ prefix, grouping account info, general
        /// questions and transactions under one area. Only AccountInfoKey carries a Key suffix in
        /// its name.
        /// </summary>
        public const string AccountInfoKey = "ACCOUNTOVERVIEW_ACCOUNTINFO";
        public const string GeneralQuestions = "ACCOUNTOVERVIEW_GENERALQUESTIONS";
        public const string Transactions = "ACCOUNTOVERVIEW_TRANSACTIONS";
        public const string Atms = "ATMS";
        public const string BillPay = "BILLPAY";
        public const string BudgetPlanningTool = "BUDGETPLANNINGTOOL";
        public const string ContactAldevo = "CONTACTINGALDEVO";
        public const string LoginGettingStarted = "LOGINGETTINGSTARTED";
        public const string MobileDeposit = "MOBILEDEPOSIT";
        public const string Settings = "SETTINGS";
        public const string Transfers = "TRANSFERS";
        public const string CardManagement = "CARDMANAGEMENT";
        public const string TravelNotification = "TRAVELNOTIFICATION";
    }
}
