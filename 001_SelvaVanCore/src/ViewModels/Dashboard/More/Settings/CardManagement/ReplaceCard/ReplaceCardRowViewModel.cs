/*
 * A card row for the replacement list that reuses CardInfoViewModel's display of a CardInfo, and
 * adds the card icon and a fixed localized header so it can serve as a multiline row.
 */
using System;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class ReplaceCardRowViewModel : CardInfoViewModel, IMultilineRowViewModel
    {
        private string header;

        public ReplaceCardRowViewModel(Action onSelected, CardInfo info) : base(info)
        {
            Image = Image.Card;
            OnSelected = onSelected;
            Header = StringServices.LocalizedString("I don't see the card I need");
        }

        public string Header { 
            get { return header; }
            set { SetProperty(ref header, value); }
        }
    }
}
