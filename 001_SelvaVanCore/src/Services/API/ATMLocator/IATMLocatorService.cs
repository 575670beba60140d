/*
 * Refit contract for ATM search: Locations posts a Request as JSON to /ATMLocator/Locations,
 * deserializes the reply into Response and stops when the token is cancelled.
 */
using SelvaVan.Core.Models.API.ATMLocator;
using System;
using System.Threading;
using System.Threading.Tasks;
using Refit;

namespace SelvaVan.Core.Services.API.ATMLocator
{
    public interface IATMLocatorService
    {
        [Post("/ATMLocator/Locations")]
        [Headers("Content-Type: application/json")]
        Task<Response> Locations([Body] Request request, CancellationToken token);
    }
}
