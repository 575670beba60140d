/*
 * Contact records for the settings screens: a postal address, an email address and a phone number.
 * Each derives from BaseAPIRequest, so it can also be sent as a request. Enum fields travel as
 * their names in JSON, and the address's computed display text and validity check are kept out of
 * it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SelvaVan.Core.Models.API.Settings;

namespace SelvaVan.Core.Models.API.Settings
{
    public class AddressInfo : BaseAPIRequest
    {
        public string AddressId;
        [JsonConverter(typeof(StringEnumConverter))]
        public MailingAddressType MailingAddressType;
        [JsonConverter(typeof(StringEnumConverter))]
        public AddressType AddressType;
        public string Address1;
        public string Address2;
        public string City;
        public string State;
        public string ZipCode;
        public bool IsChanged;
        public string CountryCode;
        public string Country;
        public bool IsMailingAddress;

        [JsonIgnore]
        public string FormattedAddress
        {
            get
            {
                // Commas and line breaks join the parts, and a blank Address2 is dropped along
                // with its separator: A, blank, C, S, Z gives "A,\nC, S, Z".
                return Address1 + ",\n" + (string.IsNullOrWhiteSpace(Address2) ? "" : Address2 + ",\n") + City + ", " + State + ", " + ZipCode;
            }
        }

        [JsonIgnore]
        public bool IsValid
        {
            get
            {
                // Address2, country and the IDs are not required, and text made only of whitespace
                // counts as missing.
                return !string.IsNullOrWhiteSpace(Address1) && !string.IsNullOrWhiteSpace(City) && !string.IsNullOrWhiteSpace(State) && !string.IsNullOrWhiteSpace(ZipCode);
            }
        }
    }

    public class EmailInfo : BaseAPIRequest
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public EmailAddressType EmailAddressType;
        public string EmailAddress;
        public bool IsEmailVerified;
    }

    public class PhoneInfo : BaseAPIRequest
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public PhoneType PhoneType;
        public string PhoneNumber;
        public string Extension;
        [JsonConverter(typeof(StringEnumConverter))]
        public AddressType LocationType;
    }
}
