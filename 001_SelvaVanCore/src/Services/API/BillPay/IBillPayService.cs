/*
 * Refit contract for bill pay. It covers payee create, update and delete, the source accounts,
 * frequencies and dates that a payment form needs, the submission of payments, and pending and
 * past payments. Each method maps to one HTTP call whose URL placeholders are filled from
 * same-named parameters. Several POSTs take a BaseAPIRequest named dummy only so that they carry a
 * body, with their real inputs in the query string. Create and update share one request model, and
 * three history methods hit PaymentHistoryV2 with different verbs or intent.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.BillPay.AddPayee;
using System;
using System.Threading;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.BillPay.AccountsFrom;
using SelvaVan.Core.Models.API.BillPay.PaymentFrequency;
using SelvaVan.Core.Models.API.BillPay.AddEditRequest;
using SelvaVan.Core.Models.API.BillPay.BillpayDates;
using SelvaVan.Core.Models.API.BillPay.PaymentHistory;
using SelvaVan.Core.Models.API.BillPay.PendingPayments;
using SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2;
using Inquiry = SelvaVan.Core.Models.API.BillPay.PaymentHistoryV2.Inquiry;
using Refit;

namespace SelvaVan.Core.Services.API.BillPay
{
    public interface IBillPayService
    {
        /// <summary>
        /// AddPayee returns a StringResponse, while UpdatePayee with the same request model returns
        /// only a BooleanResponse.
        /// </summary>
        [Post("/BillPay/AddPayee")]
        Task<StringResponse> AddPayee([Body] Models.API.BillPay.AddPayee.Request request, CancellationToken token);

        [Post("/BillPay/UpdatePayee")]
        Task<Models.API.BooleanResponse> UpdatePayee([Body] Models.API.BillPay.AddPayee.Request request, CancellationToken token);

        [Get("/BillPay/Payees")]
        Task<Models.API.BillPay.Payees.Response> Payees(CancellationToken token);

        /// <summary>
        /// The payee id travels in the query string; the body adds nothing payee-specific.
        /// </summary>
        [Post("/BillPay/DeletePayee?payeeId={payeeId}")]
        Task<Models.API.BooleanResponse> DeletePayee(string payeeId, [Body] BaseAPIRequest request, CancellationToken token);

        [Get("/BillPay/AccountFrom")]
        Task<Models.API.BillPay.AccountsFrom.Response> AccountsFrom(CancellationToken token);

        /// <summary>
        /// The eligibility check returns a BooleanResponse and takes no inputs beyond the token.
        /// </summary>
        [Get("/BillPay/BillpayEligibility")]
        Task<Models.API.BooleanResponse> CheckBillPayEligibility(CancellationToken token);

        [Get("/BillPay/PaymentFrequency")]
        Task<Models.API.BillPay.PaymentFrequency.Response> GetPaymentFrequency(CancellationToken token);
        
        /// <summary>
        /// Unlike its neighbours this POST has no [Body] attribute on the request, so how it is
        /// sent rests on Refit's defaults for an unattributed parameter.
        /// </summary>
        [Post("/BillPay/SubmitPayment")]
        Task<Models.API.BooleanResponse> SubmitPayment(Models.API.BillPay.AddEditRequest.Request request, CancellationToken token);

        [Get("/BillPay/PendingPayments")]
        Task<Models.API.BillPay.PendingPayments.Response> PendingPayments(CancellationToken token);

        /// <summary>
        /// Dates are looked up for one payee, so the payee id must be known before the date picker
        /// can be filled.
        /// </summary>
        [Get("/BillPay/BillpayDates?payeeId={payeeId}")]
        Task<Models.API.BillPay.BillpayDates.Response> BillpayDates(string payeeId, CancellationToken token);

        /// <summary>
        /// Deleting a pending payment returns a StringResponse rather than a BooleanResponse,
        /// unlike DeletePayee.
        /// </summary>
        [Post("/BillPay/DeletePendingPayment?paymentId={paymentId}")]
        Task<StringResponse> DeletePendingPayment(string paymentId, [Body] BaseAPIRequest dummy, CancellationToken token);

        /// <summary>
        /// The older per-payee history posts a dummy body and takes the payee id from the query
        /// string.
        /// </summary>
        [Post("/BillPay/PaymentHistory?payeeId={payeeId}")]
        Task<Models.API.BillPay.PaymentHistory.Response> GetPaymentHistory(string payeeId, [Body] BaseAPIRequest dummy, CancellationToken token);

        [Post("/Billpay/Enroll")]
        Task<Models.API.BooleanResponse> Enroll([Body] BaseAPIRequest dummy, CancellationToken token);

        /// <summary>
        /// A plain GET on PaymentHistoryV2 returns history across all payees, with no filter.
        /// </summary>
        [Get("/BillPay/PaymentHistoryV2")]
        [Headers("Content-Type: application/json")]
        Task<Models.API.BillPay.PaymentHistoryV2.Response> GetAggregatePaymentHistoryV2(CancellationToken token);

        /// <summary>
        /// Both this method and PostPayeePaymentHistoryV2 post the same Request model to the same
        /// path, so the server cannot tell them apart; the Request contents alone decide what is
        /// filtered.
        /// </summary>
        [Post("/BillPay/PaymentHistoryV2")]
        [Headers("Content-Type: application/json")]
        Task<Models.API.BillPay.PaymentHistoryV2.Response> PostFilteredPaymentHistoryV2([Body] Models.API.BillPay.PaymentHistoryV2.Request request, CancellationToken token);

        [Post("/BillPay/PaymentHistoryV2")]
        [Headers("Content-Type: application/json")]
        Task<Models.API.BillPay.PaymentHistoryV2.Response> PostPayeePaymentHistoryV2([Body] Models.API.BillPay.PaymentHistoryV2.Request request, CancellationToken token);

        /// <summary>
        /// Inquiry here is the alias for the PaymentHistoryV2.Inquiry namespace, and the call posts
        /// to the SecureMessage endpoint, not to a BillPay path.
        /// </summary>
        [Post("/SecureMessage/Inquire")]
        Task<Models.API.BooleanResponse> Inquiry([Body] Inquiry.Request inquiry, CancellationToken token);
    }
}
