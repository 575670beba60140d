/*
 * History filter with optional date bounds, left null when unset, and an amount range whose ends
 * default to zero.
 */
using System;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.History;

namespace SelvaVan.Core.Models.API.Transfer.History
{
    public sealed class Request : BaseAPIRequest
    {
        public DateTime? StartDate;
        public DateTime? EndDate;
        public decimal AmountFrom;
        public decimal AmountTo;
    }
}
