/*
 * A row for the no-card choice, built from two localized strings with the shipping icon;
 * onSelected is assigned after the base constructor rather than passed to it.
 */
using System;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class NoCardOptionRowViewModel : NameValueRowViewModel
    {
        public NoCardOptionRowViewModel(Action onSelected) : base(StringServices.LocalizedString("CardReplacementTypeOfCardOption"), StringServices.LocalizedString("CardReplacementTypeOfCardOption2")) {
            Image = Image.Shipping;
            OnSelected = onSelected;
        }
    }
}
