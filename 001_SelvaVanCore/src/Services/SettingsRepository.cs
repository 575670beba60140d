/*
 * Caches settings calls to ISettingsService as tasks. Each Fetch method stores the task it last
 * started and returns that same task, so callers share one request and its result. A new request
 * starts only when the base ShouldReload check, given forceReload and the stored task, calls for
 * one. InvalidateCache clears all three tasks, so the next fetch of each starts a fresh service
 * call.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services.API.Settings;
using System.Threading;
using System.Threading.Tasks;
using PersonalDataResponse = SelvaVan.Core.Models.API.Settings.PersonalData.Response;
using SettingsInfoResponse = SelvaVan.Core.Models.API.Settings.SettingsInfo.Response;

namespace SelvaVan.Core.Services
{
    public class SettingsRepository : BaseRepository, ISettingsRepository
    {
        private ISettingsService _service;
        private Task<StringResponse> _accountNumberTask;
        private Task<PersonalDataResponse> _personalDataTask;
        private Task<SettingsInfoResponse> _settingsTask;

        public SettingsRepository(ISettingsService service, IInvalidateCacheService invalidateService) : base(invalidateService)
        {
            _service = service;
        }

        public Task<StringResponse> FetchMemberNumber(bool forceReload, CancellationToken token)
        {
            // When the stored task is reused, this call's token is not passed on. Cancellation
            // follows the token of the call that started the task.
            if (ShouldReload(forceReload, _accountNumberTask))
                _accountNumberTask = _service.ViewAccountNumber(token);

            return _accountNumberTask;
        }

        public Task<PersonalDataResponse> FetchPersonalInfo(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _personalDataTask))
                _personalDataTask = _service.PersonalData(token);

            return _personalDataTask;
        }

        public Task<SettingsInfoResponse> FetchSettingsInfo(bool forceReload, CancellationToken token)
        {
            if (ShouldReload(forceReload, _settingsTask))
                _settingsTask = _service.SettingsInfo(token);

            return _settingsTask;
        }

        public override void InvalidateCache()
        {
            _settingsTask = null;
            _personalDataTask = null;
            _accountNumberTask = null;
        }
    }
}
