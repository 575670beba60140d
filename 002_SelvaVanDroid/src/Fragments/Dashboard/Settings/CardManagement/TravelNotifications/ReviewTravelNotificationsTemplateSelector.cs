/*
 * Maps each review row to its cell layout: travel dates, name/value pairs and comments.
 */
using SelvaVan.Core;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    public class ReviewTravelNotificationsTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // Checks run in order, so a row matching more than one type gets the first layout
            // listed.
            if (forItemObject is ITravelNotificationsDateViewModel)
                return Resource.Layout.cell_travel_notifications_date;
            if (forItemObject is NameValueRowViewModel)
                return Resource.Layout.cell_review_name_value;
            if (forItemObject is ReviewTravelNotificationsViewModel.CommentsRowViewModel)
                return Resource.Layout.cell_review_comments;

            // A null row reaches GetType() here and throws NullReferenceException instead of
            // MvxException.
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
