/*
 * A tappable table row that shows a localized "Cardholder Name" label beside the given name, with
 * a person icon, and keeps onSelected as its selection action.
 */
using System;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class CardHolderNameRowViewModel : NameValueRowViewModel
    {
        public CardHolderNameRowViewModel(Action onSelected, string name) : base(onSelected, StringServices.LocalizedString("Cardholder Name"), name)
        {
            Image = Image.Person;
            OnSelected = onSelected;
        }
    }
}
