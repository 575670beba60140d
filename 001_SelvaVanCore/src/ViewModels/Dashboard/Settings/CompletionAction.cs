/*
 * Enumerates follow-up choices; None comes first and so is the default value.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    public enum CompletionAction
    {
        None,
        ShowAccountNumber,
        ShowPersonalInfo,
        ShowMicrAccountNumber,
        ShowCardActivation
    }
}
