/*
 * A shipping choice row: the option name sits in Name, the delivery time in Description and the
 * price in Value.
 */
using System;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class ShippingOptionRowViewModel : MultilineRowViewModel
    {
        public ShippingOptionRowViewModel(Action onSelected, string shippingOption, string shippingTime, string shippingPrice) : base(StringServices.LocalizedString("Shipping Option"), shippingOption, "", shippingTime) {
            Image = Image.Shipping;
            OnSelected = onSelected;
            // The base constructor got an empty value; the price replaces it here, so passing
            // "5.00" makes Value "5.00".
            Value = shippingPrice;
        }
    }
}
