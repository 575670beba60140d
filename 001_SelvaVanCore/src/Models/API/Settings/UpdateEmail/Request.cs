/*
 * Email-update request whose copy constructor takes all three EmailInfo fields from an existing
 * record.
 */
namespace SelvaVan.Core.Models.API.Settings.UpdateEmail
{
    public class Request : EmailInfo
    {
        public Request()
        {
           
        }

        public Request(EmailInfo info)
        {
            EmailAddressType = info.EmailAddressType;
            EmailAddress = info.EmailAddress;
            IsEmailVerified = info.IsEmailVerified;
        }

    }
}
