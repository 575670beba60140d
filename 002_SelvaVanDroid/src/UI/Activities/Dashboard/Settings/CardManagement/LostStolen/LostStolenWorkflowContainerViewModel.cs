/*
 * Adds no members; it only gives the lost or stolen container activity its own view model type.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen
{
    public sealed class LostStolenWorkflowContainerViewModel
        : WorkflowContainerViewModel
    {
    }
}
