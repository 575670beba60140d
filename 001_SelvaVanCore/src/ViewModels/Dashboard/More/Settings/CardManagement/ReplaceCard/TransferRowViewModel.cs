using System;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    /// <summary>
    /// Review row for the account the card's delivery cost is taken from; reads the account, then
    /// the cost, and tapping it runs onSelected to pick another account.
    /// </summary>
    public class TransferRowViewModel : MultilineRowViewModel
    {
        public TransferRowViewModel(Action onSelected, string account, string cost) : base(StringServices.LocalizedString("Transfer From"), account, cost, "") {
            Image = Image.Money;
            OnSelected = onSelected;
        }
    }
}
