/*
 * Builds table rows for card-management features. Each subclass gives the base row a localized
 * name, an empty value and its own drawable. The shared FeatureRowViewModel stores the
 * FeatureListInfo and enables the row only when that info reports the feature as available.
 * Subclass constructor bodies run after the base constructor, so the Image they set replaces the
 * default image.
 */
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;
using static SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.CardManagementViewModel;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement
{
    public class ReportLostStolenCardRowViewModel : FeatureRowViewModel
    {
        public ReportLostStolenCardRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.ReportLostStolenCardName"), "")
        {
            // Runs after the base constructor, so this drawable replaces the DEFAULT_IMAGE passed
            // down through FeatureRowViewModel; the four sibling rows below do the same.
            Image = ReportLostStolenCardDrawable;
        }
    }

    public class ReplaceCardRowViewModel : FeatureRowViewModel
    {
        public ReplaceCardRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.ReplaceCardName"), "")
        {
            Image = ReplaceCardDrawable;
        }
    }

    public class AtmRebateRowViewModel : FeatureRowViewModel
    {
        public AtmRebateRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.AtmRebateName"), "")
        {
            Image = AtmRebateDrawable;
        }
    }

    public class TravelNotificationsRowViewModel : FeatureRowViewModel
    {
        public TravelNotificationsRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.TravelNotificationsName"), "")
        {
            Image = TravelNotificationsDrawable;
        }
    }

    public class ActivateCardRowViewModel : FeatureRowViewModel
    {
        public ActivateCardRowViewModel(FeatureListInfo info)
            : base(info, StringServices.LocalizedString("Dashboard.Settings.CardManagement.ActivateCardName"), "")
        {
            Image = ActivateCardDrawable;
        }
    }

    public class FeatureRowViewModel : NameValueRowViewModel
    {
        FeatureListInfo _featureInfo;
        public FeatureListInfo FeatureInfo
        {
            get => _featureInfo;
            // Goes through the SetProperty extension instead of writing the field directly, so the
            // constructor's assignment takes the same path as later ones.
            set => this.SetProperty(ref _featureInfo, value);
        }
        
        /// <summary>
        /// Passes DISABLED and DEFAULT_IMAGE to the base row, then sets the selection and enabled
        /// state itself; a null info throws a NullReferenceException when IsAvailable is read,
        /// after FeatureInfo has been assigned.
        /// </summary>
        public FeatureRowViewModel(FeatureListInfo info, string name, string value)
            : base(name, value, DISABLED, DEFAULT_IMAGE)
        {
            Selected = false;
            DeselectAutomatically = false;
            FeatureInfo = info;
            // Enabled follows the feature's availability, so an info with IsAvailable false gives
            // a disabled row.
            Enabled = info.IsAvailable;
        }
    }
}
