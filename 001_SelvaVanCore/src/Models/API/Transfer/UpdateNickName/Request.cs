/*
 * Request that renames the payee found by PayeeId to Nickname.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.UpdateNickName;

namespace SelvaVan.Core.Models.API.Transfer.UpdateNickName
{
    public sealed class Request : BaseAPIRequest
    {
        public string PayeeId;
        public string Nickname;
    }
}
