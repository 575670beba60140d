/*
 * Request that holds a single boolean, UpdateValue, for a balance-flag update.
 */
namespace SelvaVan.Core.Models.API.Settings.UpdateBalanceFlag
{
    public class Request : BaseAPIRequest
    {
        public bool UpdateValue;
    }
}
