/*
 * Holds one card delivery choice as a display row, keeping its CardDeliveryInfo alongside a name,
 * an optional value and a description.
 */
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class DeliveryOptionViewModel : NameValueRowViewModel
    {
        public CardDeliveryInfo ShippingInfo { get; set; }

        /// <summary>
        /// The name and value go to the base constructor and are also set again here; value
        /// defaults to null when the caller omits it.
        /// </summary>
        public DeliveryOptionViewModel(CardDeliveryInfo shippingInfo, string name, string description, string value = null)
            : base(name, value)
        {
            ShippingInfo = shippingInfo;
            Value = value;
            Description = description;
            Name = name;
        }

        string _description;

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value); }
        }
    }
}
