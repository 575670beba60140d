// Stand-in for the bank's mobile API server (SelvaVan): ILoginService. Password sign-in opens a session token;
// the second step (one-time code or challenge question, as the member is set up) makes the session full and
// trusts the device (balance preview); a secure id saved from a signed-in device reopens that device's token
// later (PIN / fingerprint login).
using System;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.AnswerChallengeQuestion;
using AnswerRequest = SelvaVan.Core.Models.API.AnswerChallengeQuestion.Request;
using AnswerResponse = SelvaVan.Core.Models.API.AnswerChallengeQuestion.Response;
using SecureIdResponse = SelvaVan.Core.Models.API.ValidateSecureId.Response;
using SelvaVan.Core.Models.API.AuthenticationCode.SendOtp;
using SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp;
using SelvaVan.Core.Models.API.Login;
using SelvaVan.Core.Models.API.ValidateSecureId;
using ChallengeQuestionResponse = SelvaVan.Core.Models.API.ChallengeQuestion.Response;
using ChallengeQuestionInfo = SelvaVan.Core.Models.API.ChallengeQuestion.ChallengeQuestionResponse;
using ElevateRequest = SelvaVan.Core.Models.API.ElevatePermissions.Request;
using LoginRequest = SelvaVan.Core.Models.API.Login.Request;
using LoginResponse = SelvaVan.Core.Models.API.Login.Response;

namespace SelvaVan.BankServer
{
	public static class LoginHandlers
	{
		public const string ModeOtp = "OTP";
		public const string ModeSecQuestions = "SECQUESTIONS";

		/// <summary>
		/// Checks the credentials; on success a new session for this device, waiting for the second step (the app's
		/// login screen always goes on to the one-time code or the challenge question), else the error and, past
		/// the limit, the lock-out.
		/// </summary>
		static T SignIn<T>(Call c, out Session session) where T : BaseAPIResponse, new()
		{
			session = null;
			var request = c.Read<LoginRequest>();
			var member = c.State.FindMember(request.Username);
			if (member == null)
				return R.Fail<T>("LoginInvalidCredentials", "The username or password you entered is incorrect.", 401);
			if (member.Locked)
				return R.Fail<T>(member.LockCode ?? R.LockedPwd, "Your account has been locked because of too many unsuccessful attempts. Please contact member services.", 403);
			if (member.Password != request.Password)
			{
				member.FailedPasswords++;
				if (member.FailedPasswords >= c.State.Config.MaxPasswordAttempts)
					return Lock<T>(member, R.LockedPwd, "Your account has been locked because of too many unsuccessful login attempts. Please contact member services.");
				var left = c.State.Config.MaxPasswordAttempts - member.FailedPasswords;
				return R.Fail<T>("LoginInvalidCredentials", "The username or password you entered is incorrect. " + left + " attempt(s) left before your access is locked.", 401);
			}

			member.FailedPasswords = 0;
			var deviceId = request.UserClientSystemInfo.UniqueID ?? request.ClientSystemId ?? c.DeviceId;
			// One token per device: signing in again replaces the device's old token.
			foreach (var old in c.State.Sessions.Values.Where(s => s.Member == member && s.DeviceId == deviceId).ToList())
				c.State.Sessions.Remove(old.Token);
			session = new Session
			{
				Token = Guid.NewGuid().ToString("N"),
				Member = member,
				DeviceId = deviceId,
				State = SessionState.Pending,
				LastSeen = DateTime.UtcNow
			};
			c.State.Sessions[session.Token] = session;
			return R.Ok(new T());
		}

		static T Lock<T>(Member member, string code, string message) where T : BaseAPIResponse, new()
		{
			member.Locked = true;
			member.LockCode = code;
			return R.Fail<T>(code, message, 403);
		}

		public static BaseAPIResponse Login(Call c)
		{
			var response = SignIn<LoginResponse>(c, out var session);
			if (session != null)
			{
				response.LoginToken = session.Token;
				response.VerifyEmail = string.IsNullOrEmpty(session.Member.MaskedEmail);
				response.ShowDisclaimer = !session.Member.ESignAccepted && session.Member.ESign.ESignRequired;
			}
			return response;
		}

		public static BaseAPIResponse LoginV3(Call c)
		{
			var response = SignIn<ResponseV3>(c, out var session);
			if (session != null)
				response.Info = new LoginInfo
				{
					Token = session.Token,
					AuthenticationMode = session.Member.AuthenticationMode,
					PlatformToken = session.Member.PlatformToken
				};
			return response;
		}

		public static BaseAPIResponse SaveSecureId(Call c)
		{
			var id = c.Read<ElevateRequest>().ElevationToken;
			if (string.IsNullOrWhiteSpace(id))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "A secure id is required.");
			if (!c.Member.SecureIds.Contains(id))
				c.Member.SecureIds.Add(id);
			return R.Bool(true);
		}

		public static BaseAPIResponse ClearSecureId(Call c)
		{
			c.Member.SecureIds.Clear();
			return R.Bool(true);
		}

		/// <summary>
		/// PIN / fingerprint sign-in: the secure id must be one the member saved. The token the app still holds
		/// is reopened as a full session; without one, the member's latest token is.
		/// </summary>
		public static BaseAPIResponse ValidateSecureId(Call c)
		{
			var id = c.Read<ElevateRequest>().ElevationToken;
			var member = string.IsNullOrWhiteSpace(id) ? null : c.State.Members.FirstOrDefault(m => m.SecureIds.Contains(id));
			if (member == null)
				return R.Fail(new SecureIdResponse { Info = new ValidateSecureIdResult { IsValidSecureId = false } },
					"InvalidSecureId", "Your PIN data was not found. Please log in with your username and password.", 500);
			if (member.Locked)
				return R.Fail<SecureIdResponse>(member.LockCode ?? R.LockedPwd, "Your access is locked. Please contact member services.", 403);
			var session = c.Session != null && c.Session.Member == member ? c.Session
				: c.State.Sessions.Values.Where(s => s.Member == member).OrderByDescending(s => s.LastSeen).FirstOrDefault();
			if (session == null)
				return R.Fail(new SecureIdResponse { Info = new ValidateSecureIdResult { IsValidSecureId = false } },
					R.InvalidAccess, "Your login has expired. Please log in with your username and password.", 401);
			session.State = SessionState.Active;
			session.LastSeen = DateTime.UtcNow;
			return R.Ok(new SecureIdResponse
			{
				Info = new ValidateSecureIdResult { IsValidSecureId = true, ESign = ESignFor(member), PlatformToken = member.PlatformToken }
			});
		}

		/// <summary>The member's next challenge question: each call moves on, so "different question" shows another.</summary>
		public static BaseAPIResponse GetSecurityQuestion(Call c)
		{
			var member = c.Member;
			if (member.Questions.Count == 0)
				return R.Fail<ChallengeQuestionResponse>(R.InvalidRequest, "No security question is set up for this member.");
			var question = member.Questions[member.QuestionIndex % member.Questions.Count];
			member.QuestionIndex++;
			return R.Ok(new ChallengeQuestionResponse
			{
				Info = new ChallengeQuestionInfo
				{
					QuestionId = question.QuestionId,
					Question = question.Question,
					IsCustomAnswer = question.IsCustomAnswer,
					Answers = question.Answers
				}
			});
		}

		public static BaseAPIResponse AnswerSecurityQuestion(Call c)
		{
			var request = c.Read<AnswerRequest>();
			var member = c.Member;
			var question = member.Questions.FirstOrDefault(q => q.QuestionId == request.QuestionId);
			if (question != null && string.Equals(question.Answer?.Trim(), request.Answer?.Trim(), StringComparison.OrdinalIgnoreCase))
			{
				member.FailedAnswers = 0;
				CompleteSecondStep(c);
				return R.Ok(new AnswerResponse { Info = new AnswerSecurityQuestionResult { IsValidAnswer = true, ESign = ESignFor(member) } });
			}

			member.FailedAnswers++;
			var failed = new AnswerResponse { Info = new AnswerSecurityQuestionResult { IsValidAnswer = false } };
			if (member.FailedAnswers >= c.State.Config.MaxAnswerAttempts)
			{
				member.Locked = true;
				member.LockCode = R.LockedSecQue;
				c.Session.State = SessionState.SignedOff;
				return R.Fail(failed, R.LockedSecQue, "Your account has been locked because of too many unsuccessful attempts to answer your security questions.", 403);
			}
			return R.Fail(failed, "InvalidAnswer", "The answer you entered is incorrect.", 400);
		}

		public static BaseAPIResponse Logout(Call c)
		{
			c.Session.State = SessionState.SignedOff;
			return R.Ok(new SelvaVan.Core.Models.API.Logout.Response { Info = "You have been logged out." });
		}

		public static BaseAPIResponse SignOut(Call c)
		{
			c.Session.State = SessionState.SignedOff;
			return R.Bool(true);
		}

		public static BaseAPIResponse ContinueSession(Call c)
		{
			c.Session.LastSeen = DateTime.UtcNow;
			return R.Bool(true);
		}

		public static BaseAPIResponse ESignInfo(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.GetESignInfo.Response { Info = ESignFor(c.Member) });

		public static BaseAPIResponse AgreeESign(Call c)
		{
			if (c.Member.ESignAccepted)
				return R.Bool(true).WithMessage("eSignAccepted", "You have already accepted the e-sign agreement.");
			c.Member.ESignAccepted = true;
			return R.Bool(true);
		}

		/// <summary>Sends the one-time code: by text message by default, by email with mode=email.</summary>
		public static BaseAPIResponse SendOtp(Call c)
		{
			var member = c.Member;
			var email = string.Equals(c.Query("mode"), "email", StringComparison.OrdinalIgnoreCase);
			if (email)
			{
				if (!member.EmailOtpAvailable || string.IsNullOrEmpty(member.MaskedEmail))
					return R.Fail(new SendOtpResponse { Info = new OtpInfo { IsCodeSent = false } },
						"MessageCode_Message_OTPEmailCouldNotDeliver", "We could not send a code to your email address.");
				return R.Ok(new SendOtpResponse
				{
					Info = new OtpInfo { IsCodeSent = true, EmailOtpAvailable = true, Message = "We sent a 6-digit code to " + member.MaskedEmail + "." }
				});
			}
			if (string.IsNullOrEmpty(member.MaskedMobile))
				return R.Fail(new SendOtpResponse { Info = new OtpInfo { IsCodeSent = false, EmailOtpAvailable = member.EmailOtpAvailable } },
					"MessageCode_Message_OTPCouldNotDeliver", "We could not send a code to your phone.");
			return R.Ok(new SendOtpResponse
			{
				Info = new OtpInfo
				{
					IsCodeSent = true,
					EmailOtpAvailable = member.EmailOtpAvailable && !string.IsNullOrEmpty(member.MaskedEmail),
					Message = "We sent a 6-digit code to your phone number " + member.MaskedMobile + "."
				}
			});
		}

		public static BaseAPIResponse VerifyOtp(Call c)
		{
			var code = c.Read<SelvaVan.Core.Models.API.AuthenticationCode.VerifyOtp.Request>().Code;
			var member = c.Member;
			if (!string.IsNullOrEmpty(code) && code.Trim() == member.OneTimeCode)
			{
				member.FailedOtps = 0;
				CompleteSecondStep(c);
				return R.Ok(new VerifyOtpResponse { Info = new SecondAuthInfo { IsValidOtp = true, IsValidAnswer = true, ESign = ESignFor(member) } });
			}

			member.FailedOtps++;
			var failed = new VerifyOtpResponse { Info = new SecondAuthInfo { IsValidOtp = false } };
			if (member.FailedOtps >= c.State.Config.MaxOtpAttempts)
			{
				member.Locked = true;
				member.LockCode = R.LockedOtp;
				c.Session.State = SessionState.SignedOff;
				return R.Fail(failed, R.LockedOtp, "Your account has been locked because of too many unsuccessful attempts to enter your code.", 403);
			}
			var left = c.State.Config.MaxOtpAttempts - member.FailedOtps;
			return R.Fail(failed, "InvalidOtp", "The code you entered is incorrect. " + left + " attempt(s) left.", 400);
		}

		/// <summary>The second step passed: the session becomes full and this device is trusted from now on.</summary>
		static void CompleteSecondStep(Call c)
		{
			c.Session.State = SessionState.Active;
			if (c.Session.DeviceId != null && !c.Member.TrustedDevices.Contains(c.Session.DeviceId))
				c.Member.TrustedDevices.Add(c.Session.DeviceId);
		}

		static ESignInfo ESignFor(Member member) => new ESignInfo
		{
			ESignRequired = member.ESign.ESignRequired && !member.ESignAccepted,
			CanSkipESign = member.ESign.CanSkipESign,
			AcceptBeforeDate = member.ESign.AcceptBeforeDate
		};
	}
}
