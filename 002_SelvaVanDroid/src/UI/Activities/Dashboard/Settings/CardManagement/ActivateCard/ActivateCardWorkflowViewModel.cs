/*
 * Adds nothing to WorkflowContainerViewModel; the type only identifies the activation container.
 */
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard
{
    public sealed class ActivateCardWorkflowViewModel
        : WorkflowContainerViewModel
    {
    }
}
