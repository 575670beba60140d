/*
 * Caches configuration and e-signature lookups as the tasks returned by the configuration and
 * login services, so repeated callers share one request instead of issuing new ones. Each getter
 * passes the caller's forceReload flag and its stored task to the base class's ShouldReload to
 * decide whether to start a fresh call. Otherwise it hands back the stored task, which may still
 * be running or may already be completed. InvalidateCache clears only the links, public
 * configuration and e-sign info tasks, so the other cached values survive it and are refreshed
 * only through forceReload.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Configuration.Links;
using SelvaVan.Core.Models.API.Configuration.PhoneNumber;
using SelvaVan.Core.Models.API.Configuration.PublicConfiguration;
using SelvaVan.Core.Models.API.GetESignInfo;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Services.API.Login;
using Configuration = SelvaVan.Core.Models.API.Configuration.Configuration;

namespace SelvaVan.Core.Services
{
    public class ConfigurationRepository : BaseRepository, IConfigurationRepository
    {
        private readonly IConfigurationService _configService;
        private readonly ILoginService _loginService;

        /// <summary>
        /// Each field holds the last started task rather than its result, so callers that arrive
        /// while a request is in flight await the same task; null means nothing has been started
        /// yet or the entry was cleared.
        /// </summary>
        private Task<SelvaVan.Core.Models.API.Configuration.Links.Response> _linksTask;
        private Task<SelvaVan.Core.Models.API.Configuration.PublicConfiguration.Response> _publicConfigTask;
        private Task<SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response> _phoneNumberTask;
        private Task<SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration.Response> _travelConfigTask;
        private Task<SelvaVan.Core.Models.API.Configuration.Configuration.AllowedAndNotAllowedCharactersResponse> _characterInfoTask;
        private Task<SelvaVan.Core.Models.API.Configuration.Configuration.DepositImageCompressionResponse> _compressionTask;

        private Task<SelvaVan.Core.Models.API.GetESignInfo.Response> _eSignInfoTask;
        private Task<Models.API.Configuration.Configuration.AppUpdateConfigResponse> _appConfigTask;

        public ConfigurationRepository(IConfigurationService configService,
                                       IInvalidateCacheService invalidateService,
                                        ILoginService loginService) : base(invalidateService)
        {
            _configService = configService;
            _loginService = loginService;
        }

        public Task<SelvaVan.Core.Models.API.Configuration.Links.Response> FetchLinks(bool forceReload, CancellationToken token)
        {
            // When no reload happens, the token passed here is ignored, because the stored task
            // keeps the token of the call that started it; cancelling this caller's token does not
            // cancel the shared request.
            if (ShouldReload(forceReload, _linksTask))
            {
                _linksTask = _configService.GetLinks(token);
            }

            return _linksTask;
        }

        public Task<SelvaVan.Core.Models.API.Configuration.PublicConfiguration.Response> FetchPublicConfig(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _publicConfigTask))
            {
                _publicConfigTask = _configService.GetPublicConfiguration(token);
            }

            return _publicConfigTask;
        }

        public Task<SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response> GetPhoneNumber(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _phoneNumberTask))
            {
                _phoneNumberTask = _configService.GetPhoneNumber(token);
            }

            return _phoneNumberTask;
        }

        public Task<SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration.Response> GetTravelNotificationMaxAllowedDays(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _travelConfigTask))
            {
                _travelConfigTask = _configService.GetTravelNotificationMaxAllowedDays(token);
            }

            return _travelConfigTask;
        }

        public Task<Configuration.AllowedAndNotAllowedCharactersResponse> GetAllowedAndNotAllowedChracters(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _characterInfoTask))
            {
                _characterInfoTask = _configService.GetAllowedAndNotAllowedChracters(token);
            }

            return _characterInfoTask;
        }

        public Task<Configuration.DepositImageCompressionResponse> GetDepositImageCompressionPercent(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _compressionTask))
            {
                _compressionTask = _configService.GetDepositImageCompressionPercent(token);
            }

            return _compressionTask;
        }

        public Task<Configuration.AppUpdateConfigResponse> GetAppUpdateConfig(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _appConfigTask))
            {
                _appConfigTask = _configService.GetAppUpdateConfig(token);
            }

            return _appConfigTask;
        }

        /// <summary>
        /// Nulling these fields discards the three cached tasks. The phone number, travel
        /// notification, character, compression and app update tasks are not touched here and stay
        /// cached.
        /// </summary>
        public override void InvalidateCache()
        {
            _linksTask = null;
            _publicConfigTask = null;
            _eSignInfoTask = null;
        }

        public Task<SelvaVan.Core.Models.API.GetESignInfo.Response> GetESignInfo(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _eSignInfoTask))
            {
                // Unlike the other getters, this one goes to the login service, yet it uses the
                // same caching and is cleared by InvalidateCache.
                _eSignInfoTask = _loginService.GetESignInfo(token);
            }

            return _eSignInfoTask;
        }
    }
}
