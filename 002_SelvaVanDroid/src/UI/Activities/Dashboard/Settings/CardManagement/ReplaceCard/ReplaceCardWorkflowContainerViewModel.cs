/*
 * Adds no members; it gives the replace card container its own view model type, distinct from the
 * other card management containers.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard
{
    public sealed class ReplaceCardWorkflowContainerViewModel
    : WorkflowContainerViewModel
    {
    }
}
