/*
 * Maps review rows to item layouts for the review screen's recycler, using each layout resource id
 * as the view type.
 */
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    public class ReviewReplaceCardTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        /// <summary>
        /// Returns the view type based on the view model type
        /// </summary>
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // The checks run in order, so a row matching both tests gets the multiline layout.
            if (forItemObject is MultilineRowViewModel || forItemObject is ReplaceCardRowViewModel)
            {
                return Resource.Layout.item_review_multiline;
            }
            if (forItemObject is NameValueRowViewModel)
            {
                return Resource.Layout.item_review_name_value;
            }

            // Any other row type fails here. A null row also fails, with a NullReferenceException
            // from GetType.
            throw new MvxException("Did not recognize RowViewModel type " + forItemObject.GetType());
        }
    }
}
