// Stand-in for the bank's mobile API server (SelvaVan): the in-memory state, seeded at start from
// data.json (beside the program, or the file named by --data). Handlers read and change it under one lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.AtmRebate;
using SelvaVan.Core.Models.API.CardManagement.Countries;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Models.API.CardManagement.MemberNames;
using SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;
using SelvaVan.Core.Models.API.CardManagement.NewCardTypes;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using SelvaVan.Core.Models.API.CheckImage;
using SelvaVan.Core.Models.API.Help;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SelvaVan.Core.Models.API.ValidateSecureId;
using PaymentFrequency = SelvaVan.Core.Models.API.BillPay.PaymentFrequency.PaymentFrequency;

namespace SelvaVan.BankServer
{
	/// <summary>The whole server state; data.json holds one of these.</summary>
	public sealed class State
	{
		public ConfigData Config = new ConfigData();
		public List<Member> Members = new List<Member>();
		public List<LocationInfo> Locations = new List<LocationInfo>();
		/// <summary>Routing number -> institution name; a routing number is valid when it passes the ABA checksum and is listed here.</summary>
		public Dictionary<string, string> Institutions = new Dictionary<string, string>();
		public List<SecureMessageCategoryInfo> MessageCategories = new List<SecureMessageCategoryInfo>();
		public List<PaymentFrequency> PaymentFrequencies = new List<PaymentFrequency>();
		public Dictionary<string, string> States = new Dictionary<string, string>();
		public List<CountryInfo> Countries = new List<CountryInfo>();
		public Dictionary<string, HelpModel> Help = new Dictionary<string, HelpModel>();
		public List<CardDeliveryInfo> DeliveryOptions = new List<CardDeliveryInfo>();
		public List<DateTime> Holidays = new List<DateTime>();
		/// <summary>The day the seeded dates are written relative to: at load they move forward by the days since, so the data stays recent.</summary>
		public DateTime? SeedDate;

		[JsonIgnore] public readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();
		[JsonIgnore] int _nextId = 100000;

		public static State Load(string path)
		{
			var state = JsonConvert.DeserializeObject<State>(File.ReadAllText(path), Wire.ReadSettings);
			var shift = state.SeedDate == null ? TimeSpan.Zero : DateTime.Today - state.SeedDate.Value.Date;
			foreach (var m in state.Members)
				m.Seeded(shift);
			return state;
		}

		/// <summary>A fresh numeric id, unique across the server's life.</summary>
		public string NextId() => (++_nextId).ToString();
		public int NextIntId() => ++_nextId;

		public Member FindMember(string username) =>
			Members.FirstOrDefault(m => string.Equals(m.Username, username, StringComparison.OrdinalIgnoreCase));

		public Member FindMemberByAccount(string accountId, string lastName = null) =>
			Members.FirstOrDefault(m => m.FindShare(accountId) != null
				&& (string.IsNullOrWhiteSpace(lastName) || string.Equals(m.Personal?.LastName, lastName.Trim(), StringComparison.OrdinalIgnoreCase)));
	}

	public sealed class ConfigData
	{
		public bool MaintenanceMode;
		public string MaintenanceMessage = "The system is undergoing maintenance.";
		public int SessionTimeoutMinutes = 10;
		public int MaxPasswordAttempts = 3;
		public int MaxOtpAttempts = 3;
		public int MaxAnswerAttempts = 3;
		public int MaxCardAttempts = 3;
		public int MaxSsnAttempts = 3;
		public string StartupMessage;
		public SelvaVan.Core.Models.API.Configuration.Links.LinksResponse Links;
		public SelvaVan.Core.Models.API.Configuration.Disclaimers.LinksResponse Disclaimers;
		public SelvaVan.Core.Models.API.Configuration.PhoneNumber.PhoneNumberResponse PhoneNumbers;
		public SelvaVan.Core.Models.API.Configuration.PublicConfiguration.PublicConfig Public;
		public SelvaVan.Core.Models.API.Configuration.Configuration.AppUpdateConfig AppUpdate;
		public SelvaVan.Core.Models.API.Configuration.Configuration.GatewayBlackAndWhiteStringCharacters Characters;
		public SelvaVan.Core.Models.API.Configuration.Configuration.DepositImageCompression DepositImageCompression;
		public string TravelNotificationMaxAllowedDays = "90";
		public decimal DepositLimit = 5000m;
		public string SettingsFooter;
	}

	public sealed class ChallengeQuestion
	{
		public int QuestionId;
		public string Question;
		public string Answer;
		public bool IsCustomAnswer = true;
		public List<string> Answers;
	}

	/// <summary>A card held by the member. Status is ACTIVE, INACTIVE (waiting for activation), LOST, STOLEN, CLOSED or ORDERED.</summary>
	public sealed class Card
	{
		public string CardNumber;
		public string CardDescription;
		/// <summary>Debit, Credit or ATM.</summary>
		public string Kind;
		public CardInfoType CardType;
		public string ShareID;
		public string ShareDescription;
		public string NameOnCard;
		public string Status = "ACTIVE";
		public string StatusReason;
		public string DeliveryOptionType;
		public bool PossibleFraud;
		public string LossLocation;
		public DateTime? StatusDate;
	}

	/// <summary>A transfer account of another institution or another member, with its trial deposits.</summary>
	public sealed class TransferPayee
	{
		public TransferPayeeInfo Info;
		public string LastName;
		public List<decimal> TrialDeposits = new List<decimal>();
		public int FailedVerifications;
	}

	/// <summary>A transfer waiting for its date: what the app lists, and the accounts it moves money between.</summary>
	public sealed class ScheduledTransfer
	{
		public PendingTransferInfo Info;
		public string FromId;
		public string ToId;
		/// <summary>Set when the money goes to another member: that member's number.</summary>
		public string ToMemberNumber;
		public string Memo;
	}

	public sealed class Deposit
	{
		public SelvaVan.Core.Models.API.Deposit.DepositHistoryInfo Info;
		public bool Pending;
		public List<SelvaVan.Core.Models.API.Deposit.Detail.DepositHistoryDetail> Items = new List<SelvaVan.Core.Models.API.Deposit.Detail.DepositHistoryDetail>();
	}

	/// <summary>A front image sent by FrontImageV2, waiting for the matching SubmitV2.</summary>
	public sealed class DepositDraft
	{
		public string Key;
		public string AccountId;
		public decimal Amount;
		public string FrontImage;
	}

	public sealed class Inquiry
	{
		public string Kind;
		public string TransactionId;
		public string AccountId;
		public string Comment;
		public string InquiryType;
		public DateTime Created;
	}

	public sealed class Member
	{
		public string Username;
		public string Password;
		/// <summary>Secure ids (elevation tokens) saved from this member's devices.</summary>
		public List<string> SecureIds = new List<string>();
		/// <summary>OTP or SECQUESTIONS: the second step of a sign-in from a device not yet trusted.</summary>
		public string AuthenticationMode = "OTP";
		public string OneTimeCode;
		public bool EmailOtpAvailable = true;
		public string MaskedMobile;
		public string MaskedEmail;
		public List<ChallengeQuestion> Questions = new List<ChallengeQuestion>();
		public ESignInfo ESign = new ESignInfo();
		public bool ESignAccepted;
		public List<string> TrustedDevices = new List<string>();
		public bool Locked;
		public string LockCode;
		public string MemberNumber;
		public string SSN;
		public string PlatformToken;
		public bool BalanceDepositFlag;
		public bool DepositEnrolled;
		public bool DepositEligible = true;
		public bool BillPayEnrolled;
		public bool BillPayEligible = true;
		public PersonalInfo Personal;

		public List<ShareInfo> Shares = new List<ShareInfo>();
		public List<LoanInfo> Loans = new List<LoanInfo>();
		public List<CreditCardInfo> CreditCards = new List<CreditCardInfo>();
		public List<MortgageInfo> Mortgages = new List<MortgageInfo>();
		public List<InvestmentInfo> Investments = new List<InvestmentInfo>();
		public List<ShareInfo> JointAccounts = new List<ShareInfo>();
		public Dictionary<string, List<TransactionInfo>> Transactions = new Dictionary<string, List<TransactionInfo>>();
		/// <summary>Check images by transaction id (TransactionSequenceNum).</summary>
		public Dictionary<string, List<CheckImageInfo>> CheckImages = new Dictionary<string, List<CheckImageInfo>>();

		public List<TransferPayee> TransferPayees = new List<TransferPayee>();
		public List<ScheduledTransfer> PendingTransfers = new List<ScheduledTransfer>();
		public List<TransferHistoryInfo> TransferHistory = new List<TransferHistoryInfo>();

		public List<BillPayee> Payees = new List<BillPayee>();
		/// <summary>Bill payments; Status "Pending" are scheduled, "Paid" or "Cancelled" are history.</summary>
		public List<PendingPaymentInfo> Payments = new List<PendingPaymentInfo>();

		public List<Deposit> Deposits = new List<Deposit>();
		public List<SecureMessageInfo> Messages = new List<SecureMessageInfo>();
		public List<Inquiry> Inquiries = new List<Inquiry>();

		public List<Card> Cards = new List<Card>();
		public List<FeatureListInfo> CardFeatures = new List<FeatureListInfo>();
		public AtmRebateInfo AtmRebate;
		public List<CardHolderNameInfo> CardHolders = new List<CardHolderNameInfo>();
		public Dictionary<string, List<string>> JointOwners = new Dictionary<string, List<string>>();
		public List<OrderNewCardAccountInfo> NewCardAccounts = new List<OrderNewCardAccountInfo>();
		public List<CardTypeInfo> NewCardTypes = new List<CardTypeInfo>();
		public List<TravelNotificationInfo> TravelNotifications = new List<TravelNotificationInfo>();

		// Counters of failed attempts; not part of data.json.
		[JsonIgnore] public int FailedPasswords;
		[JsonIgnore] public int FailedOtps;
		[JsonIgnore] public int FailedAnswers;
		[JsonIgnore] public int FailedCardNumbers;
		[JsonIgnore] public int FailedSsns;
		[JsonIgnore] public int QuestionIndex;
		[JsonIgnore] public readonly Dictionary<string, DepositDraft> DepositDrafts = new Dictionary<string, DepositDraft>();

		internal void Seeded(TimeSpan shift)
		{
			foreach (var list in Transactions)
				foreach (var t in list.Value)
				{
					t.AccountId = t.AccountId ?? list.Key;
					t.TransactionDate += shift;
					t.PostDate = t.TransactionDate.ToString("MM/dd/yyyy");
				}
			foreach (var h in TransferHistory) h.ProcessDate += shift;
			foreach (var p in Payments) p.WithdrawDate += shift;
			foreach (var p in Payees) if (p.LastPaidDate != null) p.LastPaidDate += shift;
			foreach (var t in PendingTransfers) t.Info.ScheduledDate += shift;
			foreach (var d in Deposits) { d.Info.CreatedDate += shift; d.Info.ReleaseDate += shift; }
			foreach (var x in Messages) x.CreatedDate += shift;
		}

		public IEnumerable<BaseAccountInfo> AllAccounts() =>
			Shares.Cast<BaseAccountInfo>().Concat(Loans).Concat(CreditCards).Concat(Mortgages).Concat(Investments).Concat(JointAccounts);

		public BaseAccountInfo FindAccount(string id) =>
			string.IsNullOrEmpty(id) ? null : AllAccounts().FirstOrDefault(a => a.Id == id);

		public ShareInfo FindShare(string id) => Shares.Concat(JointAccounts).FirstOrDefault(a => a.Id == id);

		public List<TransactionInfo> TransactionsOf(string accountId)
		{
			if (!Transactions.TryGetValue(accountId, out var list))
				Transactions[accountId] = list = new List<TransactionInfo>();
			return list;
		}

		public string FullName => Personal == null ? Username : Personal.FirstName + " " + Personal.LastName;
		public int UnreadCount => Messages.Count(m => !m.IsRead && m.Initiation == MessageInitiation.INSTITUTION && m.MessageStatus == MessageStatus.ACTIVE);
	}

	/// <summary>A session token handed out by LoginV3 (and Login). The app sends it back as the Authorization header.</summary>
	public sealed class Session
	{
		public string Token;
		public Member Member;
		public string DeviceId;
		/// <summary>Pending: password checked, second step (OTP or challenge question) still due. Active: full access. SignedOff: logged out or timed out; the token still names the device, so a secure id can reopen it and the balance preview can read it.</summary>
		public SessionState State;
		public DateTime LastSeen;
	}

	public enum SessionState
	{
		Pending,
		Active,
		SignedOff
	}
}
