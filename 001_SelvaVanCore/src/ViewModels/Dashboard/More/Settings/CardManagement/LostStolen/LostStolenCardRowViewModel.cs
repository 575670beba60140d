/*
 * Table row that offers the lost/stolen action for one card, with an alert icon, and runs the
 * supplied callback when tapped.
 */
using System;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class LostStolenCardRowViewModel : CardInfoViewModel
    {
        public LostStolenCardRowViewModel(Action onSelected, CardInfo info) : base(info)
        {
            Image = Image.alert;
            // Runs before Name is replaced below, so Value keeps the name set up by the base from
            // the card info.
            Value = Name;

            OnSelected = onSelected;
            Name = StringServices.LocalizedString("settings_card_management_lost_stolen");
        }
    }
}
