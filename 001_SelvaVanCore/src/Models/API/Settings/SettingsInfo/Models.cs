/*
 * Settings response whose properties read straight through Info, so reading any of them while Info
 * is null throws a NullReferenceException.
 */
namespace SelvaVan.Core.Models.API.Settings.SettingsInfo
{
    public sealed class Response : BaseAPIResponse<SettingsInfo>
    {
        public bool TotalDepositBalanceFlag => Info.TotalDepositBalanceFlag;

        public string SettingsFooter => Info.SettingsFooter;

        public string LegalUrl => Info.LegalUrl;

        /// <summary>
        /// Exposes MembershipNumber under this name.
        /// </summary>
        public string MaskedMemberNumber => Info.MembershipNumber;

        public string AccessibilityUrl => Info.AccessibilityUrl;
    }

    public class SettingsInfo
    {
        public bool TotalDepositBalanceFlag;
        public string SettingsFooter;
        public string LegalUrl;
        public string MembershipNumber;
        public string AccessibilityUrl;
    }
}
