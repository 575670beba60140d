/*
 * Configuration repository contract. Each fetch takes a forceReload flag and a token and returns
 * its own response model: links, public config, phone number, travel notice day limit, character
 * rules, deposit image compression, e-sign info and app update settings. InvalidateCache is the
 * one member that takes no arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Configuration.Links;
using SelvaVan.Core.Models.API.Configuration.PublicConfiguration;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using PhoneNumber = SelvaVan.Core.Models.API.Configuration.PhoneNumber;

namespace SelvaVan.Core.Services
{
    public interface IConfigurationRepository
    {
        Task<Models.API.Configuration.Links.Response> FetchLinks(bool forceReload, CancellationToken token);

        Task<Models.API.Configuration.PublicConfiguration.Response> FetchPublicConfig(bool forceReload, CancellationToken token);

        Task<PhoneNumber.Response> GetPhoneNumber(bool forceReload, CancellationToken token);

        Task<Models.API.Configuration.TravelNotificationConfiguration.Response> GetTravelNotificationMaxAllowedDays(bool forceReload, CancellationToken token);

        /// <summary>
        /// Character rules come back as one response holding both the allowed and the not-allowed
        /// sets.
        /// </summary>
        Task<AllowedAndNotAllowedCharactersResponse> GetAllowedAndNotAllowedChracters(bool forceReload, CancellationToken token);

        Task<DepositImageCompressionResponse> GetDepositImageCompressionPercent(bool forceReload, CancellationToken token);

        Task<Models.API.GetESignInfo.Response> GetESignInfo(bool forceReload, CancellationToken token);

        Task<AppUpdateConfigResponse> GetAppUpdateConfig(bool forceReload, CancellationToken token);

        /// <summary>
        /// InvalidateCache is synchronous and takes no token, unlike every fetch above.
        /// </summary>
        void InvalidateCache();
    }
}
