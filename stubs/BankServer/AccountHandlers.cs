// Stand-in for the bank's mobile API server (SelvaVan): IAccountService and ITransactionService (accounts,
// balances, transactions, check images, nicknames, order, inquiries), and the ledger that transfers, payments
// and deposits post through.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.SecureMessaging;
using AccountsResponse = SelvaVan.Core.Models.API.Account.AccountsResponse;

namespace SelvaVan.BankServer
{
	public static class AccountHandlers
	{
		static AccountsResponse AccountsOf(Member m, Func<BaseAccountInfo, bool> filter = null)
		{
			filter = filter ?? (_ => true);
			return new AccountsResponse
			{
				ShareList = m.Shares.Cast<BaseAccountInfo>().Where(filter).Cast<ShareInfo>().OrderBy(a => a.SortOrder).ToList(),
				LoanList = m.Loans.Cast<BaseAccountInfo>().Where(filter).Cast<LoanInfo>().OrderBy(a => a.SortOrder).ToList(),
				CreditCardList = m.CreditCards.Cast<BaseAccountInfo>().Where(filter).Cast<CreditCardInfo>().OrderBy(a => a.SortOrder).ToList(),
				MortgageList = m.Mortgages.Cast<BaseAccountInfo>().Where(filter).Cast<MortgageInfo>().OrderBy(a => a.SortOrder).ToList(),
				InvestmentAccountList = m.Investments.Cast<BaseAccountInfo>().Where(filter).Cast<InvestmentInfo>().OrderBy(a => a.SortOrder).ToList(),
				JointAccountList = m.JointAccounts.Cast<BaseAccountInfo>().Where(filter).Cast<ShareInfo>().OrderBy(a => a.SortOrder).ToList(),
				TotalDepositAmount = m.Shares.Concat(m.JointAccounts).Where(s => filter(s)).Where(s => !IsClosed(s)).Sum(s => s.Balance),
				SortOrder = string.Join(",", m.AllAccounts().OrderBy(a => a.SortOrder).Select(a => a.Id))
			};
		}

		public static bool IsClosed(ShareInfo s) => string.Equals(s.AccountStatus, "Closed", StringComparison.OrdinalIgnoreCase);

		public static BaseAPIResponse GetAccounts(Call c) =>
			R.Ok(new Response { Info = AccountsOf(c.Member) });

		/// <summary>The detail of the accounts named in the body (by id; the type the app sends is not needed to find them).</summary>
		public static BaseAPIResponse GetAccountDetail(Call c)
		{
			var ids = IdsOf(c.Json());
			var found = ids.Select(c.Member.FindAccount).Where(a => a != null).ToList();
			if (found.Count == 0)
				return R.Fail<Response>("AccountNotFound", "The account was not found.", 404);
			return R.Ok(new Response { Info = AccountsOf(c.Member, a => found.Contains(a)) });
		}

		internal static List<string> IdsOf(JObject body) =>
			(body["AccountsInfo"] as JArray)?.Select(t => (string)t["Id"]).Where(id => id != null).ToList() ?? new List<string>();

		public static BaseAPIResponse UpdateNickName(Call c)
		{
			var account = c.Member.FindAccount(c.Query("accountId"));
			if (account == null)
				return R.Fail<SelvaVan.Core.Models.API.NickName.Response>("AccountNotFound", "The account was not found.", 404);
			var nick = (c.Query("nickName") ?? "").Trim();
			if (nick.Length > 30)
				return R.Fail<SelvaVan.Core.Models.API.NickName.Response>(R.InvalidRequest, "A nickname can be at most 30 characters.");
			switch (account)
			{
				case ShareInfo s: s.AccountNickName = nick.Length == 0 ? null : nick; s.Description = s.AccountNickName ?? s.AccountTypeDescription; break;
				case LoanInfo l: l.FriendlyName = nick.Length == 0 ? null : nick; break;
				case AccountInfo a: a.Description = nick.Length == 0 ? a.Description : nick; break;
				case MortgageInfo mo: mo.Description = nick.Length == 0 ? mo.Description : nick; break;
			}
			return R.Ok(new SelvaVan.Core.Models.API.NickName.Response { Info = true });
		}

		/// <summary>Balances shown before sign-in: the device's token must have been signed in fully once.</summary>
		public static BaseAPIResponse BalancePreview(Call c)
		{
			var m = c.Member;
			if (c.Session.DeviceId != null && !m.TrustedDevices.Contains(c.Session.DeviceId))
				return R.Fail<SelvaVan.Core.Models.API.BalancePreview.Response>(R.InvalidAccess, "Balance preview is not available on this device.", 401);
			return R.Ok(new SelvaVan.Core.Models.API.BalancePreview.Response
			{
				Info = new SelvaVan.Core.Models.API.BalancePreview.BalancePreviewResponse
				{
					Accounts = AccountsOf(m, a => !(a is InvestmentInfo) && !(a is ShareInfo s && IsClosed(s)))
				}
			});
		}

		public static BaseAPIResponse GetTransactions(Call c)
		{
			var id = c.Query("accountId");
			var account = c.Member.FindAccount(id) ?? (BaseAccountInfo)null;
			var card = account == null ? c.Member.Cards.FirstOrDefault(k => k.CardNumber == id) : null;
			if (account == null && card == null)
				return R.Fail<SelvaVan.Core.Models.API.Transactions.Response>("AccountNotFound", "The account was not found.", 404);
			var all = card != null ? c.Member.TransactionsOf(card.ShareID) : c.Member.TransactionsOf(id);
			return R.Ok(new SelvaVan.Core.Models.API.Transactions.Response
			{
				Info = new SelvaVan.Core.Models.API.Transactions.TransactionsResponse
				{
					PendingTransactions = all.Where(t => t.Pending).OrderByDescending(t => t.TransactionDate).ToList(),
					Transactions = all.Where(t => !t.Pending).OrderByDescending(t => t.TransactionDate).ToList()
				}
			});
		}

		public static BaseAPIResponse CheckImages(Call c)
		{
			var accountId = c.Query("accountId");
			var transactionId = c.Query("transactionId");
			var transaction = c.Member.FindAccount(accountId) == null ? null
				: c.Member.TransactionsOf(accountId).FirstOrDefault(t => t.TransactionSequenceNum == transactionId);
			if (transaction == null || !c.Member.CheckImages.TryGetValue(transactionId, out var images))
				return R.Fail<SelvaVan.Core.Models.API.CheckImage.Response>("CheckImageNotFound", "No check image is available for this transaction.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.CheckImage.Response { Info = images });
		}

		/// <summary>The body carries the account ids in their new order, comma separated.</summary>
		public static BaseAPIResponse Rearrange(Call c)
		{
			var ids = (c.Read<SelvaVan.Core.Models.API.Configuration.Rearrange.Request>().AccountIds ?? "")
				.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			var accounts = ids.Select(c.Member.FindAccount).ToList();
			if (accounts.Count == 0 || accounts.Any(a => a == null))
				return R.Fail<BooleanResponse>("AccountNotFound", "An account in the new order was not found.", 404);
			var order = 1;
			foreach (var account in accounts)
				account.SortOrder = order++;
			foreach (var account in c.Member.AllAccounts().Where(a => !accounts.Contains(a)).OrderBy(a => a.SortOrder).ToList())
				account.SortOrder = order++;
			return R.Bool(true);
		}

		public static BaseAPIResponse TransactionInquiry(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.TransactionInquiry.Request>();
			var transaction = c.Member.FindAccount(request.AccountId) == null ? null
				: c.Member.TransactionsOf(request.AccountId).FirstOrDefault(t => t.TransactionSequenceNum == request.TransactionId);
			if (transaction == null)
				return R.Fail<BooleanResponse>("TransactionNotFound", "The transaction was not found.", 404);
			if (string.IsNullOrWhiteSpace(request.Comment))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please tell us about the transaction.");
			MessageHandlers.StoreInquiry(c, "Transaction", request.TransactionId, request.AccountId, request.Comment, null,
				MessageCategoryTypes.HIST_TRANS_INQ,
				"Inquiry: " + transaction.Description + " " + transaction.TransactionAmount.ToString("C") + " on " + transaction.TransactionDate.ToString("MM/dd/yyyy"));
			return R.Bool(true);
		}

		/// <summary>The full account number for check ordering (MICR), built from the member number and the share.</summary>
		public static BaseAPIResponse MicrAccount(Call c)
		{
			var id = IdsOf(c.Json()).FirstOrDefault();
			var account = c.Member.FindAccount(id);
			if (account == null)
				return R.Fail<StringResponse>("AccountNotFound", "The account was not found.", 404);
			return R.Str(c.Member.MemberNumber + account.Id.PadLeft(4, '0'));
		}
	}

	/// <summary>Posts money in and out of accounts and records the transaction.</summary>
	public static class Ledger
	{
		/// <summary>Money that can leave the account: the available balance of a share, the unused credit of a credit card or line.</summary>
		public static decimal Available(BaseAccountInfo account)
		{
			switch (account)
			{
				case ShareInfo s: return s.AvailableBalance;
				case CreditLoanInfo l: return l.AvailableBalance;
				default: return 0m;
			}
		}

		public static bool CanWithdraw(BaseAccountInfo account) =>
			account is ShareInfo s && !AccountHandlers.IsClosed(s) && !s.IsCertificate && !s.IsRetirementCertificate
			|| account is CreditLoanInfo l && l.CreditLimit > 0;

		/// <summary>
		/// Posts a credit (amount &gt; 0) or a debit (amount &lt; 0). A share's balance moves with the amount; the balance
		/// owed on a loan, card or mortgage moves against it.
		/// </summary>
		public static TransactionInfo Post(State state, Member m, BaseAccountInfo account, decimal amount, string description, string detail, DateTime? when = null, string checkNumber = null)
		{
			decimal balance;
			switch (account)
			{
				case ShareInfo s:
					s.Balance += amount;
					s.AvailableBalance += amount;
					s.LastTransactionDate = DateTime.Today.ToString("MM/dd/yyyy");
					balance = s.Balance;
					break;
				case CreditLoanInfo l:
					l.Balance -= amount;
					l.AvailableBalance += amount;
					if (amount > 0)
						l.LastPaymentDate = DateTime.Today.ToString("MM/dd/yyyy");
					balance = l.Balance;
					break;
				case MortgageInfo mo:
					mo.CurrentPrincipalBalance -= amount;
					if (amount > 0)
						mo.PrincipalReceived = amount;
					balance = mo.CurrentPrincipalBalance;
					break;
				default:
					throw new ArgumentException("Money can't be posted to this account.");
			}
			var transaction = new TransactionInfo
			{
				TransactionDate = when ?? DateTime.Now,
				PostDate = (when ?? DateTime.Now).ToString("MM/dd/yyyy"),
				TransactionCode = amount >= 0 ? "D" : "W",
				TransactionTypeString = amount >= 0 ? "Deposit" : "Withdrawal",
				Description = description,
				DetailDescription = detail,
				CheckNumber = checkNumber,
				TransactionAmount = amount,
				Deposit = amount > 0 ? amount : 0,
				Withdrawal = amount < 0 ? -amount : 0,
				PreviousAvailable = balance - amount,
				Balance = balance,
				TransactionSequenceNum = state.NextId(),
				AccountId = account.Id
			};
			m.TransactionsOf(account.Id).Add(transaction);
			return transaction;
		}

		public static string Label(BaseAccountInfo account)
		{
			switch (account)
			{
				case ShareInfo s: return (s.AccountNickName ?? s.Description) + " - " + s.Id;
				case LoanInfo l: return (l.FriendlyName ?? l.Description) + " - " + l.Id;
				case AccountInfo a: return a.Description + " - " + a.Id;
				case MortgageInfo mo: return mo.Description + " - " + mo.Id;
				default: return account?.Id;
			}
		}
	}
}
