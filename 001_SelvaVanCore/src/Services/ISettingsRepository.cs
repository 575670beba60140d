/*
 * Settings data contract: member number, personal info and settings info are fetched separately,
 * each taking forceReload and a token. InvalidateCache takes no arguments.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Models.API.Settings.SettingsInfo;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface ISettingsRepository
    {
        /// <summary>
        /// The member number comes back wrapped in a StringResponse rather than a dedicated model.
        /// </summary>
        Task<StringResponse> FetchMemberNumber(bool forceReload, CancellationToken token);

        Task<Models.API.Settings.PersonalData.Response> FetchPersonalInfo(bool forceReload, CancellationToken token);

        Task<Models.API.Settings.SettingsInfo.Response> FetchSettingsInfo(bool forceReload, CancellationToken token);

        void InvalidateCache();
    }
}
