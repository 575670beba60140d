/*
 * Phone-update request whose copy constructor takes all four PhoneInfo fields from an existing
 * record, LocationType included.
 */
namespace SelvaVan.Core.Models.API.Settings.UpdatePhoneNumber
{
    public class Request : PhoneInfo
    {
        public Request()
        {

        }

        public Request(PhoneInfo info)
        {
            PhoneType = info.PhoneType;
            Extension = info.Extension;
            PhoneNumber = info.PhoneNumber;
            LocationType = info.LocationType;
        }

    }
}
