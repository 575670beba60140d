/*
 * Address-update request, either filled in field by field or copied from a loaded AddressInfo.
 */
namespace SelvaVan.Core.Models.API.Settings.UpdateAddress
{
    public class Request : AddressInfo
    {
        public Request()
        {
            
        }

        /// <summary>
        /// Copies each of the twelve fields AddressInfo declares, so FormattedAddress and IsValid
        /// give the same results as on info; a null info throws.
        /// </summary>
        public Request(AddressInfo info)
        {
            MailingAddressType = info.MailingAddressType;
            AddressType = info.AddressType;
            Address1 = info.Address1;
            Address2 = info.Address2;
            City = info.City;
            State = info.State;
            ZipCode = info.ZipCode;
            CountryCode = info.CountryCode;
            Country = info.Country;
            IsMailingAddress = info.IsMailingAddress;
            IsChanged = info.IsChanged;
            AddressId = info.AddressId;
        }
    }
}
