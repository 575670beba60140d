/*
 * Builds the row for the new-card feature with its localized name, an empty value and the
 * NewCardDrawable image. Its constructor repeats the selection, info and enabled assignments
 * already made by FeatureRowViewModel's constructor, with the same values.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Services;
using static SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.CardManagementViewModel;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement
{
    public class NewCardRowViewModel : FeatureRowViewModel
    {
        public NewCardRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.NewCardName"), "")
        {
            Selected = false;
            DeselectAutomatically = false;
            FeatureInfo = info;
            Enabled = info.IsAvailable;
            // Set after the base constructor has run, so it replaces DEFAULT_IMAGE.
            Image = NewCardDrawable;
        }
    }
}
