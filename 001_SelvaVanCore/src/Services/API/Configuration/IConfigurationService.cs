/*
 * Declares the Refit contract for reading server-side configuration: phone numbers, links,
 * disclosures, help content, public settings, the state list, session timeout, travel notification
 * limits, character rules, deposit image compression and update checks. Refit builds the HTTP
 * client from these attributes. Each method maps to one GET whose path and fixed query come from
 * its Get attribute, and the JSON reply is decoded into the declared response type. Every call
 * takes a CancellationToken that can abort the request. Several members share the path
 * /Configuration/Configuration and differ only in the id query value, which picks the setting the
 * server returns.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.BillPay.StateList;
using SelvaVan.Core.Models.API.Configuration.Configuration;
using SelvaVan.Core.Models.API.Configuration.Disclaimers;
using SelvaVan.Core.Models.API.Configuration.Links;
using SelvaVan.Core.Models.API.Configuration.PhoneNumber;
using SelvaVan.Core.Models.API.Configuration.PublicConfiguration;
using SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration;
using SelvaVan.Core.Models.API.Help;
using PhoneNumberResponse = SelvaVan.Core.Models.API.Configuration.PhoneNumber.Response;
using LinkResponse = SelvaVan.Core.Models.API.Configuration.Links.Response;
using DisclaimerResponse = SelvaVan.Core.Models.API.Configuration.Disclaimers.Response;
using HelpResponse = SelvaVan.Core.Models.API.Help.Response;
using PublicConfigurationResponse = SelvaVan.Core.Models.API.Configuration.PublicConfiguration.Response;
using ConfigurationResponse = SelvaVan.Core.Models.API.Configuration.Configuration.Response;
using TravelNotificationConfigurationResponse = SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration.Response;

namespace SelvaVan.Core.Services.API.Configuration
{
    public interface IConfigurationService
    {
        [Headers("Content-Type: application/json")]
        [Get("/Configuration/PhoneNumber?id=All")]
        Task<PhoneNumberResponse> GetPhoneNumber(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/Url?id=All")]
        Task<LinkResponse> GetLinks(CancellationToken token);

        /// <summary>
        /// Refit substitutes the phoneNumber argument into the query placeholder and URL-encodes
        /// it. The reply is a plain StringResponse rather than a typed model.
        /// </summary>
        [Headers("Content-Type: application/json")]
        [Get("/Configuration/ValidatePhoneNumber?phoneNumber={phoneNumber}")]
        Task<StringResponse> ValidatePhoneNumber(string phoneNumber, CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/Disclosure?id=All")]
        Task<DisclaimerResponse> GetDisclaimers(CancellationToken token);

        /// <summary>
        /// Unlike its neighbours, this GET has no Headers attribute, so no explicit Content-Type is
        /// set for it.
        /// </summary>
        [Get("/Configuration/StartupMessage")]
        Task<BooleanResponse> StartUpMessages(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/Help?id=All")]
        Task<HelpResponse> GetHelp(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/PublicConfiguration?id=All")]
        Task<PublicConfigurationResponse> GetPublicConfiguration(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/StateList")]
		Task<SelvaVan.Core.Models.API.BillPay.StateList.Response> GetStateList(CancellationToken token);

        /// <summary>
        /// The id=SessionTimeout query selects this setting. The three members below reuse the same
        /// path with other id values and their own response types.
        /// </summary>
        [Headers("Content-Type: application/json")]
        [Get("/Configuration/Configuration?id=SessionTimeout")]
        Task<ConfigurationResponse> GetTimeoutLength(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/Configuration?id=TravelNotificationMaxAllowedDays")]
        Task<TravelNotificationConfigurationResponse> GetTravelNotificationMaxAllowedDays(CancellationToken token);

		/// <summary>
		/// Uses id=All on the shared configuration path, and reads the reply through
		/// AllowedAndNotAllowedCharactersResponse.
		/// </summary>
		[Headers("Content-Type: application/json")]
		[Get("/Configuration/Configuration?id=All")]
		Task<AllowedAndNotAllowedCharactersResponse> GetAllowedAndNotAllowedChracters(CancellationToken token);

		[Headers("Content-Type: application/json")]
		[Get("/Configuration/Configuration?id=DepositImageCompressionPercent")]
		Task<DepositImageCompressionResponse> GetDepositImageCompressionPercent(CancellationToken token);

        [Headers("Content-Type: application/json")]
        [Get("/Configuration/CheckUpdate")]
        Task<AppUpdateConfigResponse> GetAppUpdateConfig(CancellationToken token);

    }
}
