/*
 * Carries e-sign data, a flag for whether navigation started from the dashboard, and optional
 * login parameters together as one navigation argument.
 */
namespace SelvaVan.Core.ViewModels.Login
{
    using SelvaVan.Core.Models.API.ValidateSecureId;

    public class ESignParameters
    {
        public ESignInfo ESignData;
        public bool NavigatedFromDashboard;
        public LoginOptionParameters LoginParameter;

        /// <summary>
        /// loginParameter may be omitted, in which case LoginParameter stays null.
        /// </summary>
        public ESignParameters(ESignInfo eSignData, bool navigatedFromDashboard, LoginOptionParameters loginParameter = null)
        {
            ESignData = eSignData;
            NavigatedFromDashboard = navigatedFromDashboard;
            LoginParameter = loginParameter;
        }
    }
}
