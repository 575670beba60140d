/*
 * Request to add a transfer account by routing and account number, with nickname and owner
 * details; both type fields are plain strings here.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.AddTransferAccount;

namespace SelvaVan.Core.Models.API.Transfer.AddTransferAccount
{
    public sealed class Request : BaseAPIRequest
    {
        public string RoutingNumber;
        public string AccountNumber;
        public string NickName;
        public string AccountType;
        public string TransferAccountType;

        public string AccountId;
        public string LastName;
    }
}
