/*
 * Defines the bundle key, and the values under it, that mark a navigation as a previous, next or
 * workflow-switch presentation, with extension checks that read them from a string dictionary;
 * WorkflowViewModel builds its bundles from these same constants.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.ViewModels
{
    public static class HintExtensions
    {
        public const string Presentation = "com.aldevo.mobile.banking.WorkflowPresentation";
        public const string PresentDirectionPrevious = "com.aldevo.mobile.banking.PresentDirectionPrevious"; 
        public const string PresentDirectionNext = "com.aldevo.mobile.banking.PresentDirectionNext";

        public const string SwitchWorkflowPresentation = "com.aldevo.mobile.banking.SwitchWorkflowPresentation";

        public static bool HasPreviousHint(this IDictionary<string, string> bundle)
        {
            // A null bundle makes the ?. chain yield null, which is not == true, so the check
            // returns false; a missing key or a different value also returns false.
            return bundle?.TryGetValue(Presentation, out var command) == true
                && command == PresentDirectionPrevious;
        }
        public static bool HasNextHint(this IDictionary<string, string> bundle)
        {
            return bundle?.TryGetValue(Presentation, out var command) == true
                && command == PresentDirectionNext;
        }
        public static bool HasSwitchWorkflowHint(this IDictionary<string, string> bundle)
        {
            return bundle?.TryGetValue(Presentation, out var command) == true
                && command == SwitchWorkflowPresentation;
        }
    }
}
