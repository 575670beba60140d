/*
 * Chooses the row layout for sections of the travel cards screen. MyTravelCardsInfoViewModel is
 * the only item type it recognizes.
 */
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard.Settings.CardManagement.TravelNotifications
{
    public sealed class MyCardsSectionTemplateSelector : AldevoTemplateSelector
    {
        protected override int SelectItemViewType(object forItemObject)
        {
            if (forItemObject is MyTravelCardsInfoViewModel)
                return Resource.Layout.section_my_travel_cards_info;

            // Any other item, null included, throws here instead of falling back to a default
            // layout.
            throw new MvxException($"Did not recognize item type {forItemObject}");
        }
    }
}
