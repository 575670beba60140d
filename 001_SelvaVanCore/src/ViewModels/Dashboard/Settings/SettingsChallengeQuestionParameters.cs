/*
 * Bundles a CompletionAction with a dialog string into one immutable value fixed at construction.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    public class SettingsChallengeQuestionParameters
    {
        public readonly CompletionAction Action;
        public readonly string DataToDisplayOnDialog;

        /// <summary>
        /// No null checks: both arguments are stored exactly as given.
        /// </summary>
        public SettingsChallengeQuestionParameters(CompletionAction action, string dataToDisplayOnDialog)
        {
            Action = action;
            DataToDisplayOnDialog = dataToDisplayOnDialog;
        }
    }
}
