/*
 * Request and response for transfer dates between two accounts; TransferDateInfo adds nothing to
 * DateInfo but gives this response its own type.
 */
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.TransferDates;

namespace SelvaVan.Core.Models.API.Transfer.TransferDates
{
    public class Request : BaseAPIRequest
    {
        public TransferAccountInfo SourceAccountInfo;
        public TransferAccountInfo DestinationAccountInfo;
        public string SubAccountId;
    }

    public class Response : BaseAPIResponse<TransferDateInfo>
    {
        public TransferDateInfo DateInfo => Info;
    }

    public class TransferDateInfo : DateInfo
    {

    }
}
