/*
 * Declares the Refit contract for member settings. It reads personal data, settings info, the
 * balance deposit flag and the account number, and it posts updates to email, phone, address and
 * that flag. Reads are GETs under /Setting. Each update posts its own Request model and returns a
 * BooleanResponse.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Models.API.Settings.SettingsInfo;
using SelvaVan.Core.Models.API.Settings.UpdateAddress;
using SelvaVan.Core.Models.API.Settings.UpdateBalanceFlag;
using SelvaVan.Core.Models.API.Settings.UpdateEmail;
using SelvaVan.Core.Models.API.Settings.UpdatePhoneNumber;
using SelvaVan.Core.Models.API;
using PersonalDataResponse = SelvaVan.Core.Models.API.Settings.PersonalData.Response;
using SettingsInfoResponse = SelvaVan.Core.Models.API.Settings.SettingsInfo.Response;
using UpdateEmailRequest = SelvaVan.Core.Models.API.Settings.UpdateEmail.Request;
using UpdatePhoneNumberRequest = SelvaVan.Core.Models.API.Settings.UpdatePhoneNumber.Request;
using UpdateAddressRequest = SelvaVan.Core.Models.API.Settings.UpdateAddress.Request;
using UpdateBalanceFlagRequest = SelvaVan.Core.Models.API.Settings.UpdateBalanceFlag.Request;

namespace SelvaVan.Core.Services.API.Settings
{
    public interface ISettingsService
    {
        [Get("/Setting/PersonalData")]
        Task<PersonalDataResponse> PersonalData(CancellationToken token);

        [Get("/Setting/SettingsInfo")]
        Task<SettingsInfoResponse> SettingsInfo(CancellationToken token);

        /// <summary>
        /// Returns the flag as a BooleanResponse from a GET that takes no arguments.
        /// </summary>
        [Get("/Setting/BalanceDepositFlag")]
        Task<BooleanResponse> BalanceDepositFlag(CancellationToken token);

        /// <summary>
        /// Returns the account number as a plain StringResponse, separate from PersonalData.
        /// </summary>
        [Get("/Setting/ViewAccountNumber")]
        Task<StringResponse> ViewAccountNumber(CancellationToken token);

        [Post("/Setting/UpdateEmail")]
        Task<BooleanResponse> UpdateEmail([Body] UpdateEmailRequest updateEmail, CancellationToken token);

        [Post("/Setting/UpdatePhoneNumber")]
        Task<BooleanResponse> UpdatePhoneNumber([Body] UpdatePhoneNumberRequest updatePhone, CancellationToken token);

        [Post("/Setting/UpdateAddress")]
        Task<BooleanResponse> UpdateAddress([Body] UpdateAddressRequest updateAddress, CancellationToken token);

        /// <summary>
        /// Writes the flag that BalanceDepositFlag reads, by posting an UpdateBalanceFlagRequest.
        /// </summary>
        [Post("/Setting/UpdateBalanceDepositFlag")]
        Task<BooleanResponse> UpdateTotalDepositFlag([Body] UpdateBalanceFlagRequest updateBalanceFlag, CancellationToken token);
    }
}
