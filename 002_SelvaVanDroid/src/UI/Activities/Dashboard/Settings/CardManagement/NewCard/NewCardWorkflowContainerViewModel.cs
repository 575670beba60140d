/*
 * Adds no members; it only gives the new card container its own view model type.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard
{
    public sealed class NewCardWorkflowContainerViewModel
        : WorkflowContainerViewModel
    {
    }
}
