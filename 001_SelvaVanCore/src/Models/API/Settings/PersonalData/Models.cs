/*
 * Personal-data response with first and last name and lists of addresses, phone numbers and email
 * addresses, built from the Settings contact records.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API.Settings;
using SelvaVan.Core.Models.API.Settings.PersonalData;

namespace SelvaVan.Core.Models.API.Settings.PersonalData
{
    public class PersonalInfo
    {
        public string FirstName;

        public string LastName;

        public IList<AddressInfo> Addresses;

        public IList<PhoneInfo> PhoneNumbers;

        public IList<EmailInfo> EmailAddresses;
    }

    public class Response : BaseAPIResponse<PersonalInfo>
    {
    }
}
