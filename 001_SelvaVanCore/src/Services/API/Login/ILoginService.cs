/*
 * Declares the Refit contract for the user session: login, secure id handling, challenge
 * questions, one-time passcodes, e-sign consent, session continuation and logout. Each method
 * becomes one HTTP call to a /User path. Body arguments are serialized into the POST body, and
 * every call can be cancelled through its token. Login and LoginV3 post the same LoginRequest but
 * decode into different response types.
 */
using System.Threading;
using System.Threading.Tasks;
using Refit;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.AnswerChallengeQuestion;
using SelvaVan.Core.Models.API.AuthenticationCode.SendOtp;
using SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp;
using SelvaVan.Core.Models.API.ChallengeQuestion;
using SelvaVan.Core.Models.API.ElevatePermissions;
using SelvaVan.Core.Models.API.GetESignInfo;
using SelvaVan.Core.Models.API.Login;
using SelvaVan.Core.Models.API.Logout;
using SelvaVan.Core.Models.API.ValidateSecureId;
using LoginRequest = SelvaVan.Core.Models.API.Login.Request;
using LoginResponse = SelvaVan.Core.Models.API.Login.Response;
using ElevatePermissionsRequest = SelvaVan.Core.Models.API.ElevatePermissions.Request;
using ValidateSecureIdResponse = SelvaVan.Core.Models.API.ValidateSecureId.Response;
using ChallengeQuestionResponse = SelvaVan.Core.Models.API.ChallengeQuestion.Response;
using AnswerChallengeQuestionRequest = SelvaVan.Core.Models.API.AnswerChallengeQuestion.Request;
using AnswerChallengeQuestionResponse = SelvaVan.Core.Models.API.AnswerChallengeQuestion.Response;
using LogoutResponse = SelvaVan.Core.Models.API.Logout.Response;
using ESignInfoResponse = SelvaVan.Core.Models.API.GetESignInfo.Response;
using VerifyOtpRequest = SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp.Request;

namespace SelvaVan.Core.Services.API.Login
{
    public interface ILoginService
    {
        [Post("/User/Login")]
        Task<LoginResponse> Login([Body] LoginRequest loginRequest, CancellationToken token);

        [Post("/User/LoginV3")]
        Task<ResponseV3> LoginV3([Body] LoginRequest loginRequest, CancellationToken token);

        /// <summary>
        /// SaveSecureID and ValidateSecureID both send an ElevatePermissionsRequest. Only the
        /// validate call returns a typed response; saving returns a BooleanResponse.
        /// </summary>
        [Post("/User/SaveSecureId")]
        Task<BooleanResponse> SaveSecureID([Body] ElevatePermissionsRequest saveRequest, CancellationToken token);

        /// <summary>
        /// Sends a BaseAPIRequest as the body and takes no other input.
        /// </summary>
        [Post("/User/ClearSecureId")]
        Task<BooleanResponse> ClearSecureId([Body] BaseAPIRequest dummy, CancellationToken token);

        [Post("/User/ValidateSecureIdv2")]
        Task<ValidateSecureIdResponse> ValidateSecureID([Body] ElevatePermissionsRequest validateRequest, CancellationToken token);

        /// <summary>
        /// The question is fetched here with a GET, and AnswerChallengeQuestion posts the reply.
        /// The request and response models for the two calls are separate types.
        /// </summary>
        [Get("/User/GetSecurityQuestionV2")]
        Task<ChallengeQuestionResponse> ChallengeQuestion(CancellationToken token);

        [Post("/User/AnswerSecurityQuestionV3")]
        Task<AnswerChallengeQuestionResponse> AnswerChallengeQuestion([Body] AnswerChallengeQuestionRequest answerRequest, CancellationToken token);

        /// <summary>
        /// Logout and SignOut hit different paths and decode different response types, so one
        /// cannot stand in for the other.
        /// </summary>
        [Get("/User/Logout")]
        Task<LogoutResponse> Logout(CancellationToken token);

        [Get("/User/ContinueSession")]
        Task<BooleanResponse> ContinueSession(CancellationToken token);

        [Get("/User/SignOut")]
        Task<BooleanResponse> SignOut(CancellationToken token);

		[Get("/User/ESignInfo")]
		Task<ESignInfoResponse> GetESignInfo(CancellationToken token);

		[Post("/User/AgreeESign")]
        Task<BooleanResponse> AgreeESign([Body] BaseAPIRequest dummy, CancellationToken token);

		/// <summary>
		/// SendOtp and SendOtpEmail share the /User/SendOtpV2 path; the email variant only adds
		/// mode=email to the query. VerifyOtp posts a VerifyOtpRequest to a separate path.
		/// </summary>
		[Get("/User/SendOtpV2")]
		Task<SendOtpResponse> SendOtp(CancellationToken token);

		[Get("/User/SendOtpV2?mode=email")]
		Task<SendOtpResponse> SendOtpEmail(CancellationToken token);

		[Post("/User/VerifyOtpV2")]
		Task<VerifyOtpResponse> VerifyOtp([Body] VerifyOtpRequest verifyOtpRequest, CancellationToken token);
    }
}
