/*
 * Refit contract for card management: ATM rebates, feature lists, travel notices, card
 * replacement, lost or stolen cards, activation, new card orders and credit card payments. Each
 * flow pairs read calls with one submit call, and the reads provide the cards, accounts, names,
 * locations or options that the submit request needs. Several reads reuse response models from
 * other areas: CardsToReplace for lost or stolen cards and Transfer.Accounts for both transfer and
 * payment accounts. Most submits return only a BooleanResponse. Activation, new card orders and
 * travel notices have their own responses.
 */
using System.Threading;
using SelvaVan.Core.Models.API.CardManagement.AtmRebate;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.Models.API.CardManagement.NewCardNames;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using NewCardAccounts = SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Models.API.CardManagement.Locations;
using SelvaVan.Core.Models.API.CardManagement.Countries;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement.CreditCardPayment;
using Refit;

namespace SelvaVan.Core.Services.API.CardManagement
{
    public interface ICardManagementService
    {
        [Get("/CardManagement/AtmRebate")]
        Task<SelvaVan.Core.Models.API.CardManagement.AtmRebate.Response> GetAtmRebateInfo(CancellationToken token);

        [Get("/CardManagement/FeatureList")]
        Task<SelvaVan.Core.Models.API.CardManagement.FeatureList.Response> GetFeatureList(CancellationToken token);

        /// <summary>
        /// Joint owners and eligible cards for a travel notice come from two separate GETs that
        /// share the TravelNotification.Response model.
        /// </summary>
        [Get("/CardManagement/JointOwnersForTravelNotification")]
        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> GetJointOwnersForTravelNotification(CancellationToken token);

        [Get("/CardManagement/TravelNotification/Cards")]
        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> GetCardsForTravelNotification(CancellationToken token);

        /// <summary>
        /// The submit returns the same TravelNotification.Response type as the two reads above, not
        /// a BooleanResponse.
        /// </summary>
        [Post("/CardManagement/TravelNotification/Submit")]
        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> SubmitTravelNotification([Body] SelvaVan.Core.Models.API.CardManagement.TravelNotification.Request request, CancellationToken token);

        [Get("/CardManagement/Replace/Cards")]
        Task<SelvaVan.Core.Models.API.CardManagement.CardsToReplace.Response> GetCardsToReplace(CancellationToken token);

        /// <summary>
        /// SSN validation sits under the Replace path, so a replacement is checked here and returns
        /// only true or false before the submit.
        /// </summary>
        [Post("/CardManagement/Replace/ValidateSSN")]
        Task<SelvaVan.Core.Models.API.BooleanResponse> ValidateSSN([Body] SelvaVan.Core.Models.API.CardManagement.ValidateSSN.ValidateSSNRequest request, CancellationToken token);

        /// <summary>
        /// Member names for replacement are requested with a body, unlike the new-card names, which
        /// are fetched by id in the query string.
        /// </summary>
        [Post("/CardManagement/Replace/Names")]
        Task<SelvaVan.Core.Models.API.CardManagement.MemberNames.Response> GetMemberNames([Body] SelvaVan.Core.Models.API.CardManagement.MemberNames.Request request, CancellationToken token);

        /// <summary>
        /// Returns the shared Transfer.Accounts.Response model, the same type as
        /// GetInternalAccountsForPayment.
        /// </summary>
        [Get("/CardManagement/TransferAccounts")]
        Task<Models.API.Transfer.Accounts.Response> GetTransferAccounts(CancellationToken token);

        [Post("/CardManagement/Replace/Submit")]
        Task<Models.API.BooleanResponse> SubmitReplaceCardRequest([Body] SelvaVan.Core.Models.API.CardManagement.ReplaceCardSubmit.Request request, CancellationToken token);

        /// <summary>
        /// Delivery options depend on both a feature string and an account id, and both are sent as
        /// query parameters.
        /// </summary>
        [Get("/CardManagement/DeliveryOptions?feature={feature}&accountId={accountId}")]
        Task<Models.API.CardManagement.DeliveryOptions.Response> GetDeliveryOptions(string feature, string accountId, CancellationToken token);

        /// <summary>
        /// Lost or stolen cards reuse the CardsToReplace.Response model, so both flows can list
        /// cards with the same type.
        /// </summary>
        [Get("/CardManagement/LostStolen/Cards")]
        Task<SelvaVan.Core.Models.API.CardManagement.CardsToReplace.Response> GetLostStolenCards(CancellationToken token);

        /// <summary>
        /// Locations and countries are credit-only lookups that feed
        /// SubmitLostStolenCreditCardRequest.
        /// </summary>
        [Get("/CardManagement/LostStolen/Credit/Locations")]
        Task<SelvaVan.Core.Models.API.CardManagement.Locations.Response> GetLocations(CancellationToken token);

        [Get("/CardManagement/LostStolen/Credit/Countries")]
        Task<SelvaVan.Core.Models.API.CardManagement.Countries.Response> GetCountries(CancellationToken token);

        /// <summary>
        /// Credit and debit losses are sent to separate endpoints with separate request models, and
        /// both answer with a BooleanResponse.
        /// </summary>
        [Post("/CardManagement/LostStolen/Credit/Submit")]
        Task<SelvaVan.Core.Models.API.BooleanResponse> SubmitLostStolenCreditCardRequest([Body] SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit.Request request, CancellationToken token);

        [Post("/CardManagement/LostStolen/Debit/Submit")]
        Task<SelvaVan.Core.Models.API.BooleanResponse> SubmitLostStolenDebitCardRequest([Body] SelvaVan.Core.Models.API.CardManagement.LostStolenDebitSubmit.Request request, CancellationToken token);

        [Post("/CardManagement/Activate")]
        Task<Models.API.CardManagement.Activate.Response> ActivateCard([Body] SelvaVan.Core.Models.API.CardManagement.Activate.Request request, CancellationToken token);

        /// <summary>
        /// NewCardAccounts is an alias, so this Response is the one in the NewCardAccounts
        /// namespace.
        /// </summary>
        [Get("/CardManagement/NewCard/Accounts")]
        Task<NewCardAccounts.Response> GetNewCardAccounts(CancellationToken token);

        /// <summary>
        /// Card types and names for a new card are both keyed by the same id query parameter.
        /// </summary>
        [Get("/CardManagement/NewCard/CardTypes?id={id}")]
        Task<SelvaVan.Core.Models.API.CardManagement.NewCardTypes.Response> GetNewCardTypes(string id, CancellationToken token);

        [Get("/CardManagement/NewCard/Names?id={id}")]
        Task<SelvaVan.Core.Models.API.CardManagement.NewCardNames.Response> GetNewCardNames(string id, CancellationToken token);

        [Post("/CardManagement/NewCard/Submit")]
        Task<SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Response> SubmitNewCardRequest([Body] SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Request request, CancellationToken token);

        /// <summary>
        /// The parameter named id fills the cardNumber query key; the overload below calls the same
        /// path with no query string.
        /// </summary>
        [Get("/CardManagement/CreditCardPayment/Info?cardNumber={id}")]
        Task<SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response> GetCreditCardPaymentInformation(string id, CancellationToken token);

        [Get("/CardManagement/CreditCardPayment/Info")]
        Task<SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response> GetCreditCardPaymentInformation(CancellationToken token);

        /// <summary>
        /// The GET declares a JSON Content-Type even though it sends no body.
        /// </summary>
        [Get("/CardManagement/CreditCardPayment/Accounts")]
        [Headers("Content-Type: application/json")]
        Task<Models.API.Transfer.Accounts.Response> GetInternalAccountsForPayment(CancellationToken token);

        /// <summary>
        /// The payment submit takes the CreditCardPayment.Request model, which shares a namespace
        /// with the info Response read above.
        /// </summary>
        [Post("/CardManagement/CreditCardPayment/Submit")]
        Task<Models.API.BooleanResponse> SubmitCreditCardPayment([Body] SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Request request, CancellationToken token);
    }
}
