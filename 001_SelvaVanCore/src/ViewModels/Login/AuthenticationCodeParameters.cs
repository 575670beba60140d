/*
 * Carries a completion action and the text to show on a dialog; both are readonly, so they are
 * fixed once constructed.
 */
using SelvaVan.Core.ViewModels.Dashboard.Settings;
namespace SelvaVan.Core.ViewModels.Login
{
    public class AuthenticationCodeParameters
    {

        public readonly CompletionAction Action;
        public readonly string DataToDisplayOnDialog;

        /// <summary>
        /// Stores both arguments as given, with no null or empty check.
        /// </summary>
        public AuthenticationCodeParameters(CompletionAction action,string dataToDisplayOnDialog)
        {
            Action = action;
            DataToDisplayOnDialog = dataToDisplayOnDialog;
        }

        
    }
}
