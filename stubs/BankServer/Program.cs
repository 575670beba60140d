// Stand-in for the bank's mobile API server (SelvaVan): an ASP.NET Core app that answers every route of the
// core's Refit interfaces (Services/API) under /mobile_v2/api/, from in-memory state seeded from data.json.
// Start: BankServer --urls http://127.0.0.1:5055 [--data path/to/data.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SelvaVan.Core.Models.API;

namespace SelvaVan.BankServer
{
	public static class Program
	{
		public const string Root = "/mobile_v2/api/";

		public static void Main(string[] args)
		{
			WebApplication app;
			try
			{
				app = Build(args);
			}
			catch (ArgumentException e)
			{
				Console.Error.WriteLine(e.Message);
				Environment.Exit(2);
				return;
			}
			app.Run();
		}

		/// <summary>
		/// The server, ready to start: state loaded from data.json (or --data), every route mapped, bound to the
		/// --urls given (loopback only; http://127.0.0.1:5055 by default). Main runs it; tests start and stop it.
		/// </summary>
		public static WebApplication Build(string[] args)
		{
			var dataPath = Path.Combine(AppContext.BaseDirectory, "data.json");
			var urls = "http://127.0.0.1:5055";
			for (var i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--data") dataPath = args[i + 1];
				if (args[i] == "--urls") urls = args[i + 1];
			}
			foreach (var url in urls.Split(';'))
			{
				var host = new Uri(url.Replace("*", "0.0.0.0").Replace("+", "0.0.0.0")).Host;
				if (host != "localhost" && !(IPAddress.TryParse(host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip)))
					throw new ArgumentException("BankServer binds to loopback addresses only: " + url);
			}

			// Amounts in messages are written the way the app's users read them ($1,234.50).
			System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
			System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
			// The bank keeps Chicago time, as the app does (ToServerTime), so the server's today is the bank's day.
			Environment.SetEnvironmentVariable("TZ", "America/Chicago");
			TimeZoneInfo.ClearCachedData();
			var state = State.Load(dataPath);
			var builder = WebApplication.CreateBuilder(args);
			builder.WebHost.UseUrls(urls);
			builder.Logging.SetMinimumLevel(LogLevel.Warning);
			// The state is a service too, so a host (the tests) can change it, e.g. put the server in maintenance.
			builder.Services.AddSingleton(state);
			var app = builder.Build();
			var api = new Api(app, state);
			MapRoutes(api);
			app.MapFallback(ctx =>
			{
				ctx.Response.StatusCode = 404;
				return ctx.Response.WriteAsync("No such route: " + ctx.Request.Method + " " + ctx.Request.Path);
			});
			app.Lifetime.ApplicationStarted.Register(() =>
				Console.WriteLine("BankServer listening on " + string.Join(";", app.Urls) + Root + " (" + api.Count + " routes, data " + dataPath + ")"));
			return app;
		}

		/// <summary>The route table: method, path (under /mobile_v2/api/), who may call it, handler.</summary>
		static void MapRoutes(Api a)
		{
			// ILoginService (anonymous client; the second step and the session calls need the token)
			a.Post("User/Login", Access.Anyone, LoginHandlers.Login);
			a.Post("User/LoginV3", Access.Anyone, LoginHandlers.LoginV3);
			a.Post("User/SaveSecureId", Access.Active, LoginHandlers.SaveSecureId);
			a.Post("User/ClearSecureId", Access.Active, LoginHandlers.ClearSecureId);
			a.Post("User/ValidateSecureIdv2", Access.Anyone, LoginHandlers.ValidateSecureId);
			a.Get("User/GetSecurityQuestionV2", Access.Pending, LoginHandlers.GetSecurityQuestion);
			a.Post("User/AnswerSecurityQuestionV3", Access.Pending, LoginHandlers.AnswerSecurityQuestion);
			a.Get("User/Logout", Access.Known, LoginHandlers.Logout);
			a.Get("User/ContinueSession", Access.Active, LoginHandlers.ContinueSession);
			a.Get("User/SignOut", Access.Known, LoginHandlers.SignOut);
			a.Get("User/ESignInfo", Access.Pending, LoginHandlers.ESignInfo);
			a.Post("User/AgreeESign", Access.Pending, LoginHandlers.AgreeESign);
			a.Get("User/SendOtpV2", Access.Pending, LoginHandlers.SendOtp);
			a.Post("User/VerifyOtpV2", Access.Pending, LoginHandlers.VerifyOtp);

			// IAccountService, ITransactionService
			a.Get("Account/Accountsv2", Access.Active, AccountHandlers.GetAccounts);
			a.Post("Account/Accountsv2", Access.Active, AccountHandlers.GetAccountDetail);
			a.Post("Account/UpdateNickName", Access.Active, AccountHandlers.UpdateNickName);
			a.Get("Account/BalancePreview", Access.Known, AccountHandlers.BalancePreview);
			a.Get("Account/Transactionsv2", Access.Active, AccountHandlers.GetTransactions);
			a.Get("Account/CheckImagesv2", Access.Active, AccountHandlers.CheckImages);
			a.Post("Account/Rearrangev2", Access.Active, AccountHandlers.Rearrange);
			a.Post("Account/TransactionInquiryv2", Access.Active, AccountHandlers.TransactionInquiry);
			a.Post("Account/MicrAccount", Access.Active, AccountHandlers.MicrAccount);

			// ITransferService
			a.Get("Transfer/GetTransferPayee", Access.Active, TransferHandlers.GetTransferPayees);
			a.Post("Transfer/ToAccountsv2", Access.Active, TransferHandlers.ToAccounts);
			a.Get("Transfer/FromAccountsv2", Access.Active, TransferHandlers.FromAccounts);
			a.Post("Transfer/OtherMemberAccounts", Access.Active, TransferHandlers.OtherMemberAccounts);
			a.Post("Transfer/SubmitTransferv2", Access.Active, TransferHandlers.SubmitTransfer);
			a.Get("Transfer/GetPendingTransfers", Access.Active, TransferHandlers.GetPendingTransfers);
			a.Post("Transfer/UpdatePendingTransfer", Access.Active, TransferHandlers.UpdatePendingTransfer);
			a.Post("Transfer/DeletePendingTransfer", Access.Active, TransferHandlers.DeletePendingTransfer);
			a.Post("Transfer/AddTransferAccount", Access.Active, TransferHandlers.AddTransferAccount);
			a.Get("Transfer/ValidateRouting", Access.Active, TransferHandlers.ValidateRouting);
			a.Post("Transfer/DeleteTransferAccount", Access.Active, TransferHandlers.DeleteTransferAccount);
			a.Post("Transfer/VerifyMicroDepositAmount", Access.Active, TransferHandlers.VerifyDeposit);
			a.Post("Transfer/UpdateNickName", Access.Active, TransferHandlers.UpdateNickname);
			a.Post("Transfer/TransferDatesv2", Access.Active, TransferHandlers.TransferDates);
			a.Get("Transfer/History", Access.Active, TransferHandlers.History);
			a.Post("Transfer/History", Access.Active, TransferHandlers.History);
			// Shared by ITransferService.Inquiry and IBillPayService.Inquiry
			a.Post("SecureMessage/Inquire", Access.Active, MessageHandlers.Inquire);

			// IBillPayService
			a.Post("BillPay/AddPayee", Access.Active, BillPayHandlers.AddPayee);
			a.Post("BillPay/UpdatePayee", Access.Active, BillPayHandlers.UpdatePayee);
			a.Get("BillPay/Payees", Access.Active, BillPayHandlers.Payees);
			a.Post("BillPay/DeletePayee", Access.Active, BillPayHandlers.DeletePayee);
			a.Get("BillPay/AccountFrom", Access.Active, BillPayHandlers.AccountsFrom);
			a.Get("BillPay/BillpayEligibility", Access.Active, BillPayHandlers.Eligibility);
			a.Get("BillPay/PaymentFrequency", Access.Active, BillPayHandlers.PaymentFrequency);
			a.Post("BillPay/SubmitPayment", Access.Active, BillPayHandlers.SubmitPayment);
			a.Get("BillPay/PendingPayments", Access.Active, BillPayHandlers.PendingPayments);
			a.Get("BillPay/BillpayDates", Access.Active, BillPayHandlers.BillpayDates);
			a.Post("BillPay/DeletePendingPayment", Access.Active, BillPayHandlers.DeletePendingPayment);
			a.Post("BillPay/PaymentHistory", Access.Active, BillPayHandlers.PaymentHistory);
			a.Post("Billpay/Enroll", Access.Active, BillPayHandlers.Enroll);
			a.Get("BillPay/PaymentHistoryV2", Access.Active, BillPayHandlers.PaymentHistoryV2);
			a.Post("BillPay/PaymentHistoryV2", Access.Active, BillPayHandlers.PaymentHistoryV2);

			// IDepositService
			a.Get("Deposit/History", Access.Active, DepositHandlers.History);
			a.Get("Deposit/Pending", Access.Active, DepositHandlers.Pending);
			a.Get("Deposit/ListDestinationAccounts", Access.Active, DepositHandlers.DestinationAccounts);
			a.Post("Deposit/FrontImageV2", Access.Active, DepositHandlers.FrontImage);
			a.Post("Deposit/SubmitV2", Access.Active, DepositHandlers.Submit);
			a.Get("Deposit/HistoryDetail", Access.Active, DepositHandlers.HistoryDetail);
			a.Get("Deposit/PendingDetail", Access.Active, DepositHandlers.PendingDetail);
			a.Post("Deposit/DeletePending", Access.Active, DepositHandlers.DeletePending);
			a.Get("Deposit/IsEnrolled", Access.Active, DepositHandlers.IsEnrolled);
			a.Post("Deposit/Enroll", Access.Active, DepositHandlers.Enroll);

			// ISecureMessagesService
			a.Get("SecureMessage/Messages", Access.Active, MessageHandlers.Messages);
			a.Post("SecureMessage/ComposeMessage", Access.Active, MessageHandlers.Compose);
			a.Get("SecureMessage/MessageCategories", Access.Active, MessageHandlers.Categories);
			a.Post("SecureMessage/MarkMessageAsRead", Access.Active, MessageHandlers.MarkAsRead);
			a.Post("SecureMessage/DeleteMessage", Access.Active, MessageHandlers.Delete);

			// IATMLocatorService (also used on the login screen, before any session)
			a.Post("ATMLocator/Locations", Access.Anyone, ConfigHandlers.Locations);

			// ISettingsService
			a.Get("Setting/PersonalData", Access.Active, SettingsHandlers.PersonalData);
			a.Get("Setting/SettingsInfo", Access.Active, SettingsHandlers.SettingsInfo);
			a.Get("Setting/BalanceDepositFlag", Access.Active, SettingsHandlers.BalanceDepositFlag);
			a.Get("Setting/ViewAccountNumber", Access.Active, SettingsHandlers.ViewAccountNumber);
			a.Post("Setting/UpdateEmail", Access.Active, SettingsHandlers.UpdateEmail);
			a.Post("Setting/UpdatePhoneNumber", Access.Active, SettingsHandlers.UpdatePhoneNumber);
			a.Post("Setting/UpdateAddress", Access.Active, SettingsHandlers.UpdateAddress);
			a.Post("Setting/UpdateBalanceDepositFlag", Access.Active, SettingsHandlers.UpdateBalanceDepositFlag);

			// ICardManagementService
			a.Get("CardManagement/AtmRebate", Access.Active, CardHandlers.AtmRebate);
			a.Get("CardManagement/FeatureList", Access.Active, CardHandlers.FeatureList);
			a.Get("CardManagement/JointOwnersForTravelNotification", Access.Active, CardHandlers.JointOwners);
			a.Get("CardManagement/TravelNotification/Cards", Access.Active, CardHandlers.TravelCards);
			a.Post("CardManagement/TravelNotification/Submit", Access.Active, CardHandlers.SubmitTravel);
			a.Get("CardManagement/Replace/Cards", Access.Active, CardHandlers.CardsToReplace);
			a.Post("CardManagement/Replace/ValidateSSN", Access.Active, CardHandlers.ValidateSsn);
			a.Post("CardManagement/Replace/Names", Access.Active, CardHandlers.MemberNames);
			a.Get("CardManagement/TransferAccounts", Access.Active, CardHandlers.TransferAccounts);
			a.Post("CardManagement/Replace/Submit", Access.Active, CardHandlers.SubmitReplace);
			a.Get("CardManagement/DeliveryOptions", Access.Active, CardHandlers.DeliveryOptions);
			a.Get("CardManagement/LostStolen/Cards", Access.Active, CardHandlers.LostStolenCards);
			a.Get("CardManagement/LostStolen/Credit/Locations", Access.Active, CardHandlers.LossLocations);
			a.Get("CardManagement/LostStolen/Credit/Countries", Access.Active, CardHandlers.Countries);
			a.Post("CardManagement/LostStolen/Credit/Submit", Access.Active, CardHandlers.SubmitLostStolenCredit);
			a.Post("CardManagement/LostStolen/Debit/Submit", Access.Active, CardHandlers.SubmitLostStolenDebit);
			a.Post("CardManagement/Activate", Access.Active, CardHandlers.Activate);
			a.Get("CardManagement/NewCard/Accounts", Access.Active, CardHandlers.NewCardAccounts);
			a.Get("CardManagement/NewCard/CardTypes", Access.Active, CardHandlers.NewCardTypes);
			a.Get("CardManagement/NewCard/Names", Access.Active, CardHandlers.NewCardNames);
			a.Post("CardManagement/NewCard/Submit", Access.Active, CardHandlers.SubmitNewCard);
			a.Get("CardManagement/CreditCardPayment/Info", Access.Active, CardHandlers.CreditCardPaymentInfo);
			a.Get("CardManagement/CreditCardPayment/Accounts", Access.Active, CardHandlers.CreditCardPaymentAccounts);
			a.Post("CardManagement/CreditCardPayment/Submit", Access.Active, CardHandlers.SubmitCreditCardPayment);

			// IConfigurationService (read before sign-in too)
			a.Get("Configuration/PhoneNumber", Access.Anyone, ConfigHandlers.PhoneNumber);
			a.Get("Configuration/Url", Access.Anyone, ConfigHandlers.Links);
			a.Get("Configuration/ValidatePhoneNumber", Access.Anyone, ConfigHandlers.ValidatePhoneNumber);
			a.Get("Configuration/Disclosure", Access.Anyone, ConfigHandlers.Disclaimers);
			a.Get("Configuration/StartupMessage", Access.Anyone, ConfigHandlers.StartupMessage);
			a.Get("Configuration/Help", Access.Anyone, ConfigHandlers.Help);
			a.Get("Configuration/PublicConfiguration", Access.Anyone, ConfigHandlers.PublicConfiguration);
			a.Get("Configuration/StateList", Access.Anyone, ConfigHandlers.StateList);
			a.Get("Configuration/Configuration", Access.Anyone, ConfigHandlers.Configuration);
			a.Get("Configuration/CheckUpdate", Access.Anyone, ConfigHandlers.CheckUpdate);
		}
	}

	/// <summary>Who may call a route.</summary>
	public enum Access
	{
		/// <summary>No session needed (sign-in, configuration, ATM locator).</summary>
		Anyone,
		/// <summary>A token the server handed out, in any state (logout, balance preview).</summary>
		Known,
		/// <summary>A token whose password step passed (second step, e-sign) or a full session.</summary>
		Pending,
		/// <summary>A full session.</summary>
		Active
	}

	/// <summary>One request as the handlers see it.</summary>
	public sealed class Call
	{
		public State State;
		public HttpRequest Request;
		public string Body;
		public Session Session;
		public Member Member => Session?.Member;

		public string Query(string name)
		{
			foreach (var pair in Request.Query)
				if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
					return pair.Value.ToString();
			return null;
		}

		public T Read<T>() where T : class, new() =>
			string.IsNullOrWhiteSpace(Body) ? new T() : (JsonConvert.DeserializeObject<T>(Body, Wire.ReadSettings) ?? new T());

		public JObject Json() => string.IsNullOrWhiteSpace(Body) ? new JObject() : (JToken.Parse(Body) as JObject ?? new JObject());

		public string DeviceId =>
			Request.Headers["e-AMServer-Device-Id"].ToString() is string d && d.Length > 0 ? d : null;
	}

	public sealed class Api
	{
		readonly WebApplication _app;
		readonly State _state;
		public int Count;

		public Api(WebApplication app, State state)
		{
			_app = app;
			_state = state;
		}

		public void Get(string path, Access access, Func<Call, BaseAPIResponse> handler) => Map("GET", path, access, handler);
		public void Post(string path, Access access, Func<Call, BaseAPIResponse> handler) => Map("POST", path, access, handler);

		void Map(string method, string path, Access access, Func<Call, BaseAPIResponse> handler)
		{
			Count++;
			_app.MapMethods(Program.Root + path, new[] { method }, async (HttpContext ctx) =>
			{
				string body;
				using (var reader = new StreamReader(ctx.Request.Body))
					body = await reader.ReadToEndAsync();
				BaseAPIResponse response;
				lock (_state)
					response = Dispatch(ctx.Request, body, path, access, handler);
				// The HTTP status is the response's own: the app reads a failure's body through Refit's ApiException,
				// and opens system maintenance on a 503.
				return Results.Content(Wire.Serialize(response), "application/json", statusCode: response.HttpStatusCode);
			});
		}

		BaseAPIResponse Dispatch(HttpRequest request, string body, string path, Access access, Func<Call, BaseAPIResponse> handler)
		{
			var call = new Call { State = _state, Request = request, Body = body, Session = FindSession(request) };
			if (_state.Config.MaintenanceMode && !path.StartsWith("Configuration/", StringComparison.Ordinal))
				return R.Fail<BooleanResponse>(R.Maintenance, _state.Config.MaintenanceMessage, 503);

			var session = call.Session;
			if (access != Access.Anyone)
			{
				if (session == null)
					return R.Fail<BooleanResponse>(R.InvalidAccess, "Your session is not valid. Please log in.", 401);
				if (access == Access.Pending && session.State == SessionState.SignedOff
					|| access == Access.Active && session.State != SessionState.Active)
					return R.Fail<BooleanResponse>(R.InvalidAccess, "Your session has ended. Please log in again.", 401);
				if (session.Member.Locked && access != Access.Known)
					return R.Fail<BooleanResponse>(session.Member.LockCode ?? R.LockedPwd, "Your access is locked. Please contact member services.", 403);
			}

			BaseAPIResponse response;
			try
			{
				if (session != null && session.State == SessionState.Active)
					TransferHandlers.RunDue(_state, session.Member);
				response = handler(call);
			}
			catch (Exception e) when (e is JsonException || e is FormatException || e is ArgumentException || e is InvalidCastException)
			{
				response = R.Fail<BooleanResponse>(R.InvalidRequest, "The request could not be read: " + e.Message, 400);
			}

			if (session != null && session.State != SessionState.SignedOff)
				session.LastSeen = DateTime.UtcNow;
			if (call.Member != null && call.Session.State == SessionState.Active)
				response.UnreadMessageCount = call.Member.UnreadCount;
			return response;
		}

		/// <summary>The session named by the Authorization header ("TOKEN" or "Bearer TOKEN"). An idle full session past the timeout is signed off.</summary>
		Session FindSession(HttpRequest request)
		{
			var token = request.Headers["Authorization"].ToString();
			if (string.IsNullOrWhiteSpace(token))
				return null;
			if (token.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
				token = token.Substring(7);
			if (!_state.Sessions.TryGetValue(token.Trim(), out var session))
				return null;
			if (session.State != SessionState.SignedOff
				&& DateTime.UtcNow - session.LastSeen > TimeSpan.FromMinutes(_state.Config.SessionTimeoutMinutes))
				session.State = SessionState.SignedOff;
			return session;
		}
	}

	/// <summary>Builds responses: the core's own classes with the base fields the app reads (IsValid, IsError, HttpStatusCode, Messages).</summary>
	public static class R
	{
		public const string InvalidAccess = "InvalidAccess";
		public const string InvalidRequest = "InvalidRequest";
		public const string Maintenance = "SERVERMAINT";
		public const string LockedPwd = "LoginAccountLockedPwd";
		public const string LockedOtp = "LoginAccountLockedOtp";
		public const string LockedSecQue = "LoginAccountLockedSecQue";

		public static T Ok<T>(T response) where T : BaseAPIResponse
		{
			response.IsValid = true;
			response.IsError = false;
			response.HttpStatusCode = 200;
			// The real API always sends the warnings list, empty when there are none.
			if (response.Messages == null)
				response.Messages = new List<BaseAPIResponse.MessageStruct>();
			return response;
		}

		public static BooleanResponse Bool(bool value) => Ok(new BooleanResponse { Info = value });
		public static StringResponse Str(string value) => Ok(new StringResponse { Info = value });

		public static T Fail<T>(string code, string message, int status = 400) where T : BaseAPIResponse, new() =>
			Fail(new T(), code, message, status);

		/// <summary>An error the app shows: IsValid false, IsError true, one error message with its code.</summary>
		public static T Fail<T>(T response, string code, string message, int status = 400) where T : BaseAPIResponse
		{
			response.IsValid = false;
			response.IsError = true;
			response.HttpStatusCode = status;
			response.Messages = new List<BaseAPIResponse.MessageStruct> { Message(code, message, "Error") };
			return response;
		}

		/// <summary>
		/// A message of the given kind. The kind is looked up by name on the type of MessageStruct.Type, preferring
		/// "ErrorFormatted" for errors where that type has it (the app shows the text of formatted errors).
		/// </summary>
		public static BaseAPIResponse.MessageStruct Message(string code, string text, string kind)
		{
			object boxed = new BaseAPIResponse.MessageStruct { MessageCode = code, Message = text };
			var field = typeof(BaseAPIResponse.MessageStruct).GetField("Type");
			var names = Enum.GetNames(field.FieldType);
			var name = kind == "Error" && names.Contains("ErrorFormatted") ? "ErrorFormatted"
				: names.Contains(kind) ? kind
				: kind == "Info" && names.Contains("Information") ? "Information" : names[0];
			field.SetValue(boxed, Enum.Parse(field.FieldType, name));
			return (BaseAPIResponse.MessageStruct)boxed;
		}

		public static T WithMessage<T>(this T response, string code, string text, string kind = "Information") where T : BaseAPIResponse
		{
			if (response.Messages == null)
				response.Messages = new List<BaseAPIResponse.MessageStruct>();
			response.Messages.Add(Message(code, text, kind));
			return response;
		}
	}

	/// <summary>Json.NET settings for the wire.</summary>
	public static class Wire
	{
		/// <summary>
		/// Reading requests: members the body leaves out or sends as null keep their defaults (some setters
		/// refuse null), and a member that can't be read is skipped rather than failing the whole request.
		/// </summary>
		public static readonly JsonSerializerSettings ReadSettings = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			Error = (sender, args) =>
			{
				if (args.CurrentObject != null && args.ErrorContext.Member != null)
					args.ErrorContext.Handled = true;
			}
		};

		static readonly JsonSerializerSettings WriteSettings = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore,
			ContractResolver = new WireContractResolver()
		};

		public static string Serialize(object value) => JsonConvert.SerializeObject(value, WriteSettings);

		/// <summary>
		/// Writes fields and settable properties only: computed read-only properties (Response, ShareList,
		/// IsClosed...) are views of Info that the app computes again itself. Members read by the core's
		/// CardTypeStringConverter are written as the strings that converter maps.
		/// </summary>
		sealed class WireContractResolver : DefaultContractResolver
		{
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var property = base.CreateProperty(member, memberSerialization);
				if (member is PropertyInfo info && !info.CanWrite && !property.HasMemberAttribute)
					property.ShouldSerialize = _ => false;
				if (property.Converter != null && property.Converter.GetType().Name == "CardTypeStringConverter")
					property.Converter = new CardTypeWriter();
				return property;
			}
		}

		sealed class CardTypeWriter : JsonConverter
		{
			public override bool CanRead => false;
			public override bool CanConvert(Type objectType) => true;
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
				throw new NotSupportedException();

			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			{
				switch (value?.ToString())
				{
					case "VisaDebitCard": writer.WriteValue("VisaDebitCardInfo"); break;
					case "MasterCardDebitCard": writer.WriteValue("MasterCardDebitCardInfo"); break;
					case "VisaCreditCard":
					case "CreditCard":
					case "Visa": writer.WriteValue("VisaCreditCardInfo"); break;
					// The kinds the card-management screens test, read by name.
					case "Debit":
					case "Credit":
					case "ATM": writer.WriteValue(value.ToString()); break;
					default: writer.WriteNull(); break;
				}
			}
		}
	}
}
