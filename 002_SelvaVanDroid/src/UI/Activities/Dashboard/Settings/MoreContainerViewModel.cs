/*
 * Adds nothing to BaseViewModel; it only gives MoreContainerActivity a view model type.
 */
using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings
{
    public sealed class MoreContainerViewModel
        : BaseViewModel
    {
    }
}
