/*
 * A table row showing a localized "Address" label beside the given address text, marked with the
 * address icon.
 */
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class AddressRowViewModel : NameValueRowViewModel
    {
        public AddressRowViewModel(string address) : base(StringServices.LocalizedString("Address"), address)
        {
            Image = Image.Address;
        }
    }
}
