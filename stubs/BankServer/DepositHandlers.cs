// Stand-in for the bank's mobile API server (SelvaVan): IDepositService (mobile check deposit). The front image
// opens a deposit draft whose key comes back; submitting the back image with that key files a pending deposit
// (with a pending transaction on the account) that is listed, shown with its images, and can be deleted.
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Deposit;
using SelvaVan.Core.Models.API.Deposit.Detail;

namespace SelvaVan.BankServer
{
	public static class DepositHandlers
	{
		static ShareInfo Destination(Member m, string id) =>
			m.Shares.FirstOrDefault(s => s.Id == id && !AccountHandlers.IsClosed(s) && (s.IsChecking || s.IsSavings));

		public static BaseAPIResponse History(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Deposit.History.Response
			{
				Info = c.Member.Deposits.Where(d => !d.Pending).Select(d => d.Info).OrderByDescending(d => d.CreatedDate).ToList()
			});

		public static BaseAPIResponse Pending(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Deposit.History.Response
			{
				Info = c.Member.Deposits.Where(d => d.Pending).Select(d => d.Info).OrderByDescending(d => d.CreatedDate).ToList()
			});

		public static BaseAPIResponse DestinationAccounts(Call c)
		{
			if (!c.Member.DepositEligible)
				return R.Fail<SelvaVan.Core.Models.API.Deposit.ListDestinationAccounts.Response>("DepositNotEligible", "Mobile deposit is not available for your membership.");
			return R.Ok(new SelvaVan.Core.Models.API.Deposit.ListDestinationAccounts.Response
			{
				Info = c.Member.Shares.Where(s => Destination(c.Member, s.Id) != null).ToList()
			});
		}

		static string CheckAmount(Call c, decimal amount)
		{
			if (amount <= 0) return "Please enter the amount of the check.";
			var limit = c.State.Config.DepositLimit;
			var today = c.Member.Deposits.Where(d => d.Info.CreatedDate.Date == DateTime.Today).Sum(d => d.Info.Amount);
			if (today + amount > limit) return "This deposit is over your daily mobile deposit limit of " + limit.ToString("C") + ".";
			return null;
		}

		/// <summary>Checks the front image and the amount; the answer is the key of the draft, to be sent with the back image.</summary>
		public static BaseAPIResponse FrontImage(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Deposit.FrontImage.Request>();
			if (!c.Member.DepositEnrolled)
				return R.Fail<StringResponse>("DepositNotEnrolled", "Please enroll in mobile deposit first.");
			if (Destination(c.Member, request.AccountId) == null)
				return R.Fail<StringResponse>("DepositNotEligible", "Checks can't be deposited to that account.");
			var error = CheckAmount(c, request.Amount);
			if (error != null)
				return R.Fail<StringResponse>("DepositLimit", error);
			var image = request.ColorImage ?? request.BlackAndWhiteImage;
			if (image == null || image.Length == 0)
				return R.Fail<StringResponse>("DepositFrontImage", "The picture of the front of the check is missing.");
			var draft = new DepositDraft { Key = Guid.NewGuid().ToString("N"), AccountId = request.AccountId, Amount = request.Amount, FrontImage = Convert.ToBase64String(image) };
			c.Member.DepositDrafts[draft.Key] = draft;
			var response = R.Str(draft.Key);
			// The API answers the front image with its list of image warnings, empty when there are none.
			response.Messages = new List<BaseAPIResponse.MessageStruct>();
			if (image.Length < 64)
				response.WithMessage("FrontImageQuality", "The picture of the front may be too small to read.", "Warning");
			return response;
		}

		public static BaseAPIResponse Submit(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Deposit.Submit.Request>();
			var m = c.Member;
			if (request.SSOKey == null || !m.DepositDrafts.TryGetValue(request.SSOKey, out var draft))
				return R.Fail<StringResponse>("DepositSession", "Please take the picture of the front of the check again.");
			if (draft.AccountId != request.AccountId || draft.Amount != request.Amount)
				return R.Fail<StringResponse>("DepositMismatch", "The account or amount changed since the front picture; please start again.");
			if (request.BlackAndWhiteImage == null || request.BlackAndWhiteImage.Length == 0)
				return R.Fail<StringResponse>("DepositBackImage", "The picture of the back of the check is missing.");
			var error = CheckAmount(c, request.Amount);
			if (error != null)
				return R.Fail<StringResponse>("DepositLimit", error);
			m.DepositDrafts.Remove(request.SSOKey);

			var account = Destination(m, request.AccountId);
			var id = c.State.NextId();
			var deposit = new Deposit
			{
				Pending = true,
				Info = new DepositHistoryInfo
				{
					DepositId = id, AccountNumber = account.Id, AccountDescription = account.AccountNickName ?? account.Description,
					CreatedDate = DateTime.Now, ReleaseDate = DateTime.Today.AddDays(1), Amount = request.Amount, DepositStatus = "Pending"
				}
			};
			deposit.Items.Add(new DepositHistoryDetail { Id = id, Amount = request.Amount, FrontImage = draft.FrontImage, BackImage = Convert.ToBase64String(request.BlackAndWhiteImage) });
			m.Deposits.Add(deposit);
			m.TransactionsOf(account.Id).Add(new TransactionInfo
			{
				TransactionDate = DateTime.Now, PostDate = DateTime.Today.ToString("MM/dd/yyyy"), Description = "Mobile deposit",
				DetailDescription = "Mobile deposit " + id, TransactionAmount = request.Amount, Deposit = request.Amount,
				Balance = account.Balance, TransactionSequenceNum = "MD" + id, AccountId = account.Id, Pending = true,
				TransactionTypeString = "Deposit"
			});
			return R.Str(id).WithMessage("depositDispositionMessage",
				"Your deposit of " + request.Amount.ToString("C") + " was received. Funds will be available on " + deposit.Info.ReleaseDate.ToString("MM/dd/yyyy") + ".");
		}

		static BaseAPIResponse Detail(Call c, bool pending)
		{
			var deposit = c.Member.Deposits.FirstOrDefault(d => d.Info.DepositId == c.Query("DepositId") && d.Pending == pending);
			if (deposit == null)
				return R.Fail<SelvaVan.Core.Models.API.Deposit.Detail.Response>("DepositNotFound", "The deposit was not found.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.Deposit.Detail.Response { Info = deposit.Items });
		}

		public static BaseAPIResponse HistoryDetail(Call c) => Detail(c, false);
		public static BaseAPIResponse PendingDetail(Call c) => Detail(c, true);

		public static BaseAPIResponse DeletePending(Call c)
		{
			var deposit = c.Member.Deposits.FirstOrDefault(d => d.Info.DepositId == c.Query("DepositId") && d.Pending);
			if (deposit == null)
				return R.Fail<BooleanResponse>("DepositNotFound", "The pending deposit was not found.", 404);
			c.Member.Deposits.Remove(deposit);
			c.Member.TransactionsOf(deposit.Info.AccountNumber).RemoveAll(t => t.Pending && t.TransactionSequenceNum == "MD" + deposit.Info.DepositId);
			return R.Bool(true);
		}

		/// <summary>Releases the pending deposits whose release date has come: the money is posted to the account.</summary>
		public static void RunDue(State state, Member m)
		{
			foreach (var d in m.Deposits.Where(d => d.Pending && d.Info.ReleaseDate.Date <= DateTime.Today).ToList())
			{
				var account = m.FindShare(d.Info.AccountNumber);
				m.TransactionsOf(d.Info.AccountNumber).RemoveAll(t => t.Pending && t.TransactionSequenceNum == "MD" + d.Info.DepositId);
				d.Pending = false;
				d.Info.DepositStatus = account == null ? "Rejected" : "Accepted";
				if (account != null)
					Ledger.Post(state, m, account, d.Info.Amount, "Mobile deposit", "Mobile deposit " + d.Info.DepositId);
			}
		}

		public static BaseAPIResponse IsEnrolled(Call c)
		{
			if (!c.Member.DepositEligible)
				return R.Fail<BooleanResponse>("DepositNotEligible", "Mobile deposit is not available for your membership.");
			return R.Bool(c.Member.DepositEnrolled);
		}

		public static BaseAPIResponse Enroll(Call c)
		{
			if (!c.Member.DepositEligible)
				return R.Fail<BooleanResponse>("DepositNotEligible", "Mobile deposit is not available for your membership.");
			c.Member.DepositEnrolled = true;
			return R.Bool(true);
		}
	}
}
