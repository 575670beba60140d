/*
 * Retrieve-messages response in which SecureMessages is a named view of the list held in Info.
 */
using System.Collections.Generic;
using SelvaVan.Core.Models.API.SecureMessaging;

namespace SelvaVan.Core.Models.API.SecureMessaging.RetrieveMessages
{
    public class Response : BaseAPIResponse<IList<SecureMessageInfo>>
    {
        public IList<SecureMessageInfo> SecureMessages => Info;
    }
}
