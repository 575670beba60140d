/*
 * Repository over the card management calls, returning the same response models as the Refit
 * contract but exposing only a subset: rebates, features, travel notices, new card types and
 * credit card payments. Each method takes a cancellation token. The write calls,
 * SubmitTravelNotification and SubmitCreditCardPayment, pass a request model through.
 */
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.CardManagement.AtmRebate;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.Models.API.CardManagement.CreditCardPayment;

namespace SelvaVan.Core.Services
{
    public interface ICardManagementRepository
    {
        Task<SelvaVan.Core.Models.API.CardManagement.AtmRebate.Response> GetAtmRebateInfo(CancellationToken token);

        /// <summary>
        /// Only GetFeatureList and GetNewCardTypes take a forceReload flag, so only these two let
        /// the caller choose between a fresh fetch and a held copy.
        /// </summary>
        Task<SelvaVan.Core.Models.API.CardManagement.FeatureList.Response> GetFeatureList(bool forceReload, CancellationToken token);

        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> GetJointOwnersForTravelNotification(CancellationToken token);

        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> GetCardsForTravelNotification(CancellationToken token);

        Task<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response> SubmitTravelNotification(SelvaVan.Core.Models.API.CardManagement.TravelNotification.Request request, CancellationToken token);

        Task<SelvaVan.Core.Models.API.CardManagement.NewCardTypes.Response> GetNewCardTypes(string id, bool forceReload, CancellationToken token);

        /// <summary>
        /// The parameter is cardNumber here, whereas the Refit method names it id and sends it as
        /// the cardNumber query key.
        /// </summary>
        Task<SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response> GetCreditCardPaymentInformation(string cardNumber, CancellationToken token);

        /// <summary>
        /// Returns Transfer.Accounts.Response, the same model the Refit contract uses for payment
        /// source accounts.
        /// </summary>
        Task<SelvaVan.Core.Models.API.Transfer.Accounts.Response> GetInternalAccountsForPayment(CancellationToken token);

        Task<SelvaVan.Core.Models.API.BooleanResponse> SubmitCreditCardPayment(SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Request request, CancellationToken token);
    }
}
