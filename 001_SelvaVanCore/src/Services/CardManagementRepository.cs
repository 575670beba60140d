/*
 * Wraps the card management service and stores the latest task of each request in a field. Only
 * GetFeatureList and GetNewCardTypes reuse a stored task. Every other method starts a new request
 * on each call and just records it. InvalidateCache nulls the stored tasks, so the next call to a
 * caching method fetches again.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.CardManagement.AtmRebate;
using SelvaVan.Core.Models.API.CardManagement.CreditCardPayment;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Services.API.CardManagement;

using AtmRebateResponse = SelvaVan.Core.Models.API.CardManagement.AtmRebate.Response;
using TravelNotificationResponse = SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response;
using TravelNotificationRequest = SelvaVan.Core.Models.API.CardManagement.TravelNotification.Request;
using FeatureListResponse = SelvaVan.Core.Models.API.CardManagement.FeatureList.Response;
using NewCardTypesResponse = SelvaVan.Core.Models.API.CardManagement.NewCardTypes.Response;
using CreditCardPaymentResponse = SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response;
using InternalAccountsResponse = SelvaVan.Core.Models.API.Transfer.Accounts.Response;

namespace SelvaVan.Core.Services {
    public class CardManagementRepository : BaseRepository, ICardManagementRepository {

        ICardManagementService service;

        /// <summary>
        /// Holds the id whose task sits in newCardTypes. It is null before the first fetch and
        /// after InvalidateCache.
        /// </summary>
        string lastId;

        Task<AtmRebateResponse> atmInfo;

        Task<TravelNotificationResponse> jointOwners;
        Task<TravelNotificationResponse> travelCards;
        Task<TravelNotificationResponse> travelNotification;

        Task<FeatureListResponse> featureList;

        Task<NewCardTypesResponse> newCardTypes;

        Task<CreditCardPaymentResponse> ccPayment;

        Task<InternalAccountsResponse> internalAccounts;

        Task<BooleanResponse> paymentResponse;

        public CardManagementRepository(ICardManagementService cardManagementService,
                                        IInvalidateCacheService invalidateService) : base(invalidateService) {
            service = cardManagementService;
        }

        public Task<AtmRebateResponse> GetAtmRebateInfo (CancellationToken token) {

            // There is no cache check here, so each call sends a new request and overwrites
            // atmInfo.
            atmInfo = service.GetAtmRebateInfo(token);

            return atmInfo;
        }

        public Task<TravelNotificationResponse> GetJointOwnersForTravelNotification (CancellationToken token) {
            jointOwners = service.GetJointOwnersForTravelNotification(token);

            return jointOwners;
        }

        public Task<TravelNotificationResponse> GetCardsForTravelNotification (CancellationToken token) {
            travelCards = service.GetCardsForTravelNotification(token);

            return travelCards;
        }

        public Task<TravelNotificationResponse> SubmitTravelNotification (TravelNotificationRequest request, CancellationToken token) {
            travelNotification = service.SubmitTravelNotification(request, token);

            return travelNotification;
        }

        public Task<FeatureListResponse> GetFeatureList (bool forceReload, CancellationToken token) {
            // ShouldReload looks at forceReload and the stored task to decide whether to replace
            // it. Otherwise the same task is returned to every caller.
            if(ShouldReload(forceReload, featureList))
                featureList = service.GetFeatureList(token);

            return featureList;
        }

        /// <summary>
        /// ccPayment, internalAccounts and paymentResponse are not cleared here, since each of them
        /// is reassigned on every call anyway.
        /// </summary>
        public override void InvalidateCache () {
            atmInfo = null;
            jointOwners = null;
            travelCards = null;
            travelNotification = null;
            featureList = null;
            newCardTypes = null;
            lastId = null;
        }

        public Task<NewCardTypesResponse> GetNewCardTypes (string id, bool forceReload, CancellationToken token) {
            // A change of id also forces a fetch. After a fetch for "A", a call with "B" sees
            // lastId "A", which differs, and refetches, while a second call with "A" reuses the
            // task. When lastId is null, the id check is skipped and ShouldReload decides alone.
            if(ShouldReload(forceReload, newCardTypes) ||
                    (lastId != null && !lastId.Equals(id))) {
                // lastId changes only together with newCardTypes, so it always names the id behind
                // the stored task.
                lastId = id;
                newCardTypes = service.GetNewCardTypes(id, token);
            }

            return newCardTypes;
        }

        public Task<CreditCardPaymentResponse> GetCreditCardPaymentInformation (string cardNumber, CancellationToken token) {

            // A null, empty or whitespace card number selects the service overload that takes no
            // card number.
            ccPayment = String.IsNullOrWhiteSpace(cardNumber)
                        ? service.GetCreditCardPaymentInformation(token)
                        : service.GetCreditCardPaymentInformation(cardNumber, token);

            return ccPayment;
        }

        public Task<InternalAccountsResponse> GetInternalAccountsForPayment (CancellationToken token) {
            internalAccounts = service.GetInternalAccountsForPayment(token);

            return internalAccounts;
        }

        public Task<BooleanResponse> SubmitCreditCardPayment (SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Request request, CancellationToken token) {
            // Payment submissions are never reused; the field only keeps the last submit task.
            paymentResponse = service.SubmitCreditCardPayment(request, token);

            return paymentResponse;
        }
    }
}
