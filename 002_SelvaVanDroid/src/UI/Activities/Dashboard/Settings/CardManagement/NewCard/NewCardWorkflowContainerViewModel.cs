using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services.Abstract;
using SelvaVan.Core.Services.Abstract.Api;
using SelvaVan.Core.Services.Domain.Abstract;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.New;
using SelvaVan.Droid.Activities;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard
{
    /// <summary>
    /// Empty on purpose. The distinct type lets fragment presentation attributes target this
    /// container.
    /// </summary>
    public sealed class NewCardWorkflowContainerViewModel
        : WorkflowContainerViewModel
    {
    }
}
