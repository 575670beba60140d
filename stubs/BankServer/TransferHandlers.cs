// Stand-in for the bank's mobile API server (SelvaVan): ITransferService. A transfer moves the amount between
// the two accounts (or to another member, or to / from an external account) and shows in history; a transfer
// dated later waits in the scheduled list (update, delete) and is carried out when its day comes.
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Transfer;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using SelvaVan.Core.Models.API.Transfer.GetPendingTransfers;
using SelvaVan.Core.Models.API.Transfer.GetTransferHistory;
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using SecureMessaging = SelvaVan.Core.Models.API.SecureMessaging;
using AccountsResponse = SelvaVan.Core.Models.API.Transfer.Accounts.Response;

namespace SelvaVan.BankServer
{
	public static class TransferHandlers
	{
		/// <summary>One side of a transfer.</summary>
		sealed class Endpoint
		{
			public BaseAccountInfo Account;
			public Member Owner;
			public TransferPayee External;
			public string Label;
		}

		static bool IsExternal(TransferAccountType t) =>
			t == TransferAccountType.External || t == TransferAccountType.ExternalAccount || t == TransferAccountType.PorbExternal || t == TransferAccountType.E;

		static bool IsOtherMember(TransferAccountType t) =>
			t == TransferAccountType.OtherMember || t == TransferAccountType.G;

		/// <summary>The kinds TransferFromViewModel lists: deposit accounts, credit lines, cards and external accounts.</summary>
		static TransferAccountInfo AsFrom(TransferAccountInfo info)
		{
			info.AccountType = info.AccountType == TransferAccountType.Share ? TransferAccountType.DepositAccount
				: info.AccountType == TransferAccountType.Loan ? TransferAccountType.LoanAccount
				: info.AccountType == TransferAccountType.CREDIT_CARD ? TransferAccountType.CardAccount
				: IsExternal(info.AccountType) ? TransferAccountType.ExternalAccount : info.AccountType;
			return info;
		}

		/// <summary>The kinds TransferToViewModel lists: own shares (Membership), cards (Credit), loans, and saved other members (Share, which leads to their accounts).</summary>
		static TransferAccountInfo AsTo(TransferAccountInfo info)
		{
			info.AccountType = info.AccountType == TransferAccountType.Share ? TransferAccountType.Membership
				: info.AccountType == TransferAccountType.CREDIT_CARD ? TransferAccountType.Credit
				: IsOtherMember(info.AccountType) ? TransferAccountType.Share
				: IsExternal(info.AccountType) ? TransferAccountType.ExternalAccount : info.AccountType;
			return info;
		}

		/// <summary>The share of the other member chosen on TransferToMemberViewModel (the request's SubAccountId).</summary>
		static void ChooseSubAccount(Endpoint to, Member m, string subAccountId)
		{
			var share = string.IsNullOrEmpty(subAccountId) || to.Owner == null || to.Owner == m ? null : to.Owner.FindShare(subAccountId);
			if (share != null && !AccountHandlers.IsClosed(share))
			{
				to.Account = share;
				to.Label = to.Owner.FullName + " - " + Mask(share.Id);
			}
		}

		internal static TransferAccountInfo Describe(BaseAccountInfo a)
		{
			var info = new TransferAccountInfo { AccountId = a.Id, AccountNumber = a.Id, IsAvailable = true };
			switch (a)
			{
				case ShareInfo s:
					info.AccountType = TransferAccountType.Share;
					info.Balance = s.AvailableBalance;
					info.Description = s.AccountNickName ?? s.Description;
					info.NickName = s.AccountNickName;
					info.FullName = s.PrimaryAccountHolder;
					info.IsAvailable = !AccountHandlers.IsClosed(s);
					break;
				case CreditCardInfo cc:
					info.AccountType = TransferAccountType.CREDIT_CARD;
					info.Balance = cc.Balance;
					info.Description = cc.Description;
					break;
				case LoanInfo l:
					info.AccountType = TransferAccountType.Loan;
					info.Balance = l.Balance;
					info.Description = l.FriendlyName ?? l.Description;
					break;
				case MortgageInfo mo:
					info.AccountType = TransferAccountType.Loan;
					info.Balance = mo.CurrentPrincipalBalance;
					info.Description = mo.Description;
					break;
			}
			if (string.IsNullOrWhiteSpace(info.Description))
				info.Description = a.Id;
			return info;
		}

		static TransferAccountInfo Describe(TransferPayee p)
		{
			var info = new TransferAccountInfo
			{
				AccountId = p.Info.PayeeId,
				AccountNumber = p.Info.AccountNumber,
				AccountType = p.Info.TransferAccountType,
				LastName = p.LastName,
				NickName = p.Info.AccountNickName,
				FullName = p.Info.FullName,
				IsAvailable = p.Info.PayeeStatus == PayeeStatus.ACTIVE
			};
			info.Description = p.Info.AccountNickName ?? p.Info.InstitutionName ?? p.Info.FullName ?? "Transfer account";
			return info;
		}

		static Endpoint Resolve(Call c, TransferAccountInfo info)
		{
			if (info == null || string.IsNullOrEmpty(info.AccountId))
				return null;
			var m = c.Member;
			if (!IsOtherMember(info.AccountType) || info.AccountNumber == null || info.AccountNumber == m.MemberNumber)
			{
				var own = m.FindAccount(info.AccountId);
				if (own != null)
					return new Endpoint { Account = own, Owner = m, Label = Ledger.Label(own) };
			}
			var payee = m.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == info.AccountId);
			if (payee != null && IsExternal(payee.Info.TransferAccountType))
				return new Endpoint { External = payee, Label = (payee.Info.AccountNickName ?? payee.Info.InstitutionName) + " - " + Mask(payee.Info.AccountNumber) };
			var number = payee?.Info.AccountNumber ?? info.AccountNumber;
			var other = c.State.Members.FirstOrDefault(o => o != m && o.MemberNumber == number);
			if (other == null)
				return null;
			var share = other.FindShare(payee != null ? payee.Info.HostId : info.AccountId)
				?? other.Shares.FirstOrDefault(s => s.IsSavings && !AccountHandlers.IsClosed(s));
			return share == null ? null : new Endpoint { Account = share, Owner = other, Label = other.FullName + " - " + Mask(share.Id) };
		}

		static string Mask(string number) =>
			string.IsNullOrEmpty(number) || number.Length <= 4 ? number : "x" + number.Substring(number.Length - 4);

		public static BaseAPIResponse GetTransferPayees(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Transfer.GetTransferPayee.Response { Info = c.Member.TransferPayees.Select(p => p.Info).ToList() });

		/// <summary>Accounts money can leave: open shares, credit lines and cards with credit, and verified external accounts.</summary>
		public static BaseAPIResponse FromAccounts(Call c)
		{
			var m = c.Member;
			var list = m.AllAccounts().Where(Ledger.CanWithdraw).OrderBy(a => a.SortOrder).Select(Describe)
				.Concat(m.TransferPayees.Where(p => IsExternal(p.Info.TransferAccountType) && p.Info.PayeeStatus == PayeeStatus.ACTIVE).Select(Describe))
				.Select(AsFrom).ToList();
			return R.Ok(new AccountsResponse { Info = list });
		}

		/// <summary>Accounts money can go to from the chosen source: the member's other accounts, external accounts (from an own account only) and saved other members.</summary>
		public static BaseAPIResponse ToAccounts(Call c)
		{
			var m = c.Member;
			var from = Resolve(c, c.Read<TransferAccountInfo>());
			if (from == null)
				return R.Fail<AccountsResponse>("AccountNotFound", "The account to transfer from was not found.", 404);
			var own = m.AllAccounts().Where(a => a != from.Account && !(a is InvestmentInfo) && !(a is ShareInfo s && AccountHandlers.IsClosed(s)))
				.OrderBy(a => a.SortOrder).Select(Describe);
			var payees = from.External != null ? Enumerable.Empty<TransferAccountInfo>()
				: m.TransferPayees.Where(p => p.Info.PayeeStatus == PayeeStatus.ACTIVE).Select(Describe);
			return R.Ok(new AccountsResponse { Info = own.Concat(payees).Select(AsTo).ToList() });
		}

		/// <summary>The shares of another member that money can be sent to, found by member number and last name.</summary>
		public static BaseAPIResponse OtherMemberAccounts(Call c)
		{
			var request = c.Read<TransferAccountInfo>();
			var payee = c.Member.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == request.AccountId);
			var number = payee?.Info.AccountNumber ?? request.AccountNumber;
			var lastName = payee?.LastName ?? request.LastName;
			var other = c.State.Members.FirstOrDefault(o => o != c.Member && o.MemberNumber == number
				&& (string.IsNullOrWhiteSpace(lastName) || string.Equals(o.Personal?.LastName, lastName.Trim(), StringComparison.OrdinalIgnoreCase)));
			if (other == null)
				return R.Fail<AccountsResponse>("MemberNotFound", "No member matches that account number and last name.", 404);
			var list = other.Shares.Where(s => !AccountHandlers.IsClosed(s) && (s.IsSavings || s.IsChecking)).Select(s =>
			{
				var info = new TransferAccountInfo
				{
					AccountId = s.Id,
					AccountNumber = other.MemberNumber,
					AccountType = TransferAccountType.OtherMember,
					LastName = other.Personal?.LastName,
					FullName = other.FullName,
					IsAvailable = true
				};
				info.Description = s.Description ?? s.Id;
				return info;
			}).ToList();
			return R.Ok(new AccountsResponse { Info = list });
		}

		public static BaseAPIResponse SubmitTransfer(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.SubmitTransfer.Request>();
			var m = c.Member;
			var from = Resolve(c, request.SourceAccount);
			var to = Resolve(c, request.DestinationAccount);
			if (to != null)
				ChooseSubAccount(to, m, request.SubAccountId);
			if (from == null || to == null || from.Owner != null && from.Owner != m)
				return R.Fail<BooleanResponse>("AccountNotFound", "The transfer accounts were not found.", 404);
			if (from.Account != null && from.Account == to.Account || from.External != null && to.External != null)
				return R.Fail<BooleanResponse>("TransferSameAccount", "Please choose two different accounts.");
			if (request.Amount <= 0)
				return R.Fail<BooleanResponse>("InvalidAmount", "Please enter an amount greater than zero.");
			if (request.Memo != null && request.Memo.Length > 100)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "The memo can be at most 100 characters.");
			if (from.External != null && from.External.Info.PayeeStatus != PayeeStatus.ACTIVE || to.External != null && to.External.Info.PayeeStatus != PayeeStatus.ACTIVE)
				return R.Fail<BooleanResponse>("TransferAccountNotVerified", "That external account is not verified yet.");
			var ira = to.Account as ShareInfo;
			if (ira != null && (ira.IsRetirement || ira.IsHSA))
			{
				var room = request.IsPriorYear ? PriorYearRoom(ira) : ira.AllowableContributionThisYear - ira.ContributionsYearToDate;
				if (request.Amount > room)
					return R.Fail<BooleanResponse>("IraContributionLimit", "This contribution is more than the " + room.ToString("C") + " you may still contribute for that year.");
			}

			var date = request.TransferDate == default ? DateTime.Today : request.TransferDate.Date;
			if (date < DateTime.Today)
				return R.Fail<BooleanResponse>("InvalidTransferDate", "The transfer date can't be in the past.");
			if (date > DateTime.Today || from.External != null || to.External != null)
			{
				var id = c.State.NextId();
				m.PendingTransfers.Add(new ScheduledTransfer
				{
					Info = new PendingTransferInfo
					{
						TransferID = id,
						MemberId = m.MemberNumber,
						SourceDescription = from.Label,
						DestinationDescription = to.Label,
						Amount = request.Amount,
						ScheduledDate = date,
						Frequency = date > DateTime.Today ? PendingTransferInfo.FrequencyFuture : PendingTransferInfo.FrequencyOneTime,
						TransferSourceDestination = from.External != null ? TransferSourceDestination.ACHPayeeToAccount
							: to.External != null ? TransferSourceDestination.AccountToACHPayee
							: to.Owner != m ? TransferSourceDestination.ToOtherMembers : TransferSourceDestination.Accounts,
						isAch = from.External != null || to.External != null
					},
					FromId = from.Account?.Id ?? from.External.Info.PayeeId,
					ToId = to.Account?.Id ?? to.External.Info.PayeeId,
					ToMemberNumber = to.Owner != null && to.Owner != m ? to.Owner.MemberNumber : null,
					Memo = request.Memo
				});
				if (date == DateTime.Today)
					RunDue(c.State, m);
				return R.Bool(true);
			}

			var error = Move(c.State, m, from, to, request.Amount, request.Memo, request.IsPriorYear);
			if (error != null)
				return error;
			return R.Bool(true);
		}

		static decimal PriorYearRoom(ShareInfo ira) =>
			DateTime.Today.Month <= 4 ? Math.Max(0, ira.AllowableContributionThisYear - ira.PriorContributionsYearToDate) : 0m;

		/// <summary>Moves the money now and writes the history entry; an error response when the source can't cover it.</summary>
		static BooleanResponse Move(State state, Member m, Endpoint from, Endpoint to, decimal amount, string memo, bool priorYear, string id = null, string frequency = "One Time")
		{
			if (from.Account != null && amount > Ledger.Available(from.Account))
				return R.Fail<BooleanResponse>("InsufficientFunds", "The available balance of " + from.Label + " is not enough for this transfer.");
			if (from.Account != null)
				Ledger.Post(state, m, from.Account, -amount, "Transfer to " + to.Label, memo);
			if (to.Account != null)
			{
				Ledger.Post(state, to.Owner, to.Account, amount, "Transfer from " + (to.Owner == m ? from.Label : m.FullName), memo);
				if (to.Account is ShareInfo ira && (ira.IsRetirement || ira.IsHSA))
				{
					if (priorYear) ira.PriorContributionsYearToDate += amount;
					else ira.ContributionsYearToDate += amount;
				}
			}
			m.TransferHistory.Add(new TransferHistoryInfo
			{
				Id = id ?? state.NextId(),
				FromAccount = from.Label,
				ToAccount = to.Label,
				Amount = amount,
				Direction = from.External != null ? Direction.FROMEXTERNALINSTITUTION : to.External != null ? Direction.TOEXTERNALINSTITUTION : Direction.UNKNOWN,
				Fee = 0m,
				Frequency = frequency,
				HistoryStatus = "Completed",
				IsOnDemand = id == null,
				ProcessDate = DateTime.Now,
				TransferType = TransferType.ONETIME
			});
			return null;
		}

		/// <summary>Carries out the member's scheduled transfers and bill payments whose day has come.</summary>
		public static void RunDue(State state, Member m)
		{
			foreach (var t in m.PendingTransfers.Where(t => t.Info.ScheduledDate.Date <= DateTime.Today).ToList())
			{
				var from = Find(state, m, t.FromId, null);
				var to = Find(state, m, t.ToId, t.ToMemberNumber);
				m.PendingTransfers.Remove(t);
				if (from == null || to == null)
					continue;
				var error = Move(state, m, from, to, t.Info.Amount, t.Memo, false, t.Info.TransferID, t.Info.Frequency);
				if (error != null)
					m.TransferHistory.Add(new TransferHistoryInfo
					{
						Id = t.Info.TransferID, FromAccount = from.Label, ToAccount = to.Label, Amount = t.Info.Amount,
						Direction = Direction.UNKNOWN, Frequency = t.Info.Frequency, HistoryStatus = "Failed - insufficient funds",
						ProcessDate = DateTime.Now, TransferType = TransferType.ONETIME
					});
			}
			BillPayHandlers.RunDue(state, m);
			DepositHandlers.RunDue(state, m);
		}

		static Endpoint Find(State state, Member m, string id, string memberNumber)
		{
			var owner = memberNumber == null ? m : state.Members.FirstOrDefault(o => o.MemberNumber == memberNumber);
			var account = owner?.FindAccount(id);
			if (account != null)
				return new Endpoint { Account = account, Owner = owner, Label = owner == m ? Ledger.Label(account) : owner.FullName + " - " + Mask(account.Id) };
			var payee = m.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == id);
			return payee == null ? null : new Endpoint { External = payee, Label = (payee.Info.AccountNickName ?? payee.Info.InstitutionName) + " - " + Mask(payee.Info.AccountNumber) };
		}

		public static BaseAPIResponse GetPendingTransfers(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Transfer.GetPendingTransfers.Response
			{
				Info = c.Member.PendingTransfers.Select(t => t.Info).OrderBy(t => t.ScheduledDate).ToList()
			});

		public static BaseAPIResponse UpdatePendingTransfer(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.UpdatePendingTransfer.Request>();
			var t = c.Member.PendingTransfers.FirstOrDefault(p => p.Info.TransferID == request.TransferId);
			if (t == null)
				return R.Fail<BooleanResponse>("TransferNotFound", "The scheduled transfer was not found.", 404);
			if (request.Amount <= 0)
				return R.Fail<BooleanResponse>("InvalidAmount", "Please enter an amount greater than zero.");
			t.Info.Amount = request.Amount;
			return R.Bool(true);
		}

		public static BaseAPIResponse DeletePendingTransfer(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.DeletePendingTransfer.Request>();
			var t = c.Member.PendingTransfers.FirstOrDefault(p => p.Info.TransferID == request.TransferId);
			if (t == null)
				return R.Fail<BooleanResponse>("TransferNotFound", "The scheduled transfer was not found.", 404);
			c.Member.PendingTransfers.Remove(t);
			c.Member.TransferHistory.Add(new TransferHistoryInfo
			{
				Id = t.Info.TransferID, FromAccount = t.Info.SourceDescription, ToAccount = t.Info.DestinationDescription,
				Amount = t.Info.Amount, Direction = Direction.UNKNOWN, Frequency = t.Info.Frequency, HistoryStatus = "Cancelled",
				ProcessDate = DateTime.Now, TransferType = TransferType.ONETIME
			});
			return R.Bool(true);
		}

		/// <summary>
		/// Adds an external account (checked routing number; two trial deposits to confirm) or another member
		/// (member number and last name must match). The answer is the new payee id.
		/// </summary>
		public static BaseAPIResponse AddTransferAccount(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.AddTransferAccount.Request>();
			var m = c.Member;
			Enum.TryParse<TransferAccountType>(request.TransferAccountType, true, out var type);
			if (IsOtherMember(type))
			{
				var other = c.State.Members.FirstOrDefault(o => o != m && o.MemberNumber == request.AccountNumber
					&& string.Equals(o.Personal?.LastName, request.LastName?.Trim(), StringComparison.OrdinalIgnoreCase));
				if (other == null)
					return R.Fail<StringResponse>("MemberNotFound", "No member matches that account number and last name.", 404);
				if (m.TransferPayees.Any(p => IsOtherMember(p.Info.TransferAccountType) && p.Info.AccountNumber == other.MemberNumber))
					return R.Fail<StringResponse>("TransferAccountExists", "That member is already one of your transfer accounts.");
				var payee = new TransferPayee
				{
					LastName = other.Personal?.LastName,
					Info = new TransferPayeeInfo
					{
						PayeeId = c.State.NextId(), AccountNumber = other.MemberNumber, RoutingNumber = "",
						AccountNickName = string.IsNullOrWhiteSpace(request.NickName) ? other.FullName : request.NickName,
						AccountType = "Share", FullName = other.FullName, InstitutionName = "SelvaVan",
						HostId = other.Shares.FirstOrDefault(s => s.IsSavings)?.Id,
						PayeeStatus = PayeeStatus.ACTIVE, VerificationStatus = VerificationStatus.VERIFIED,
						TransferAccountType = TransferAccountType.OtherMember
					}
				};
				m.TransferPayees.Add(payee);
				return R.Str(payee.Info.PayeeId);
			}

			if (!RoutingValid(c.State, request.RoutingNumber))
				return R.Fail<StringResponse>("InvalidRoutingNumber", "The routing number is not valid.");
			if (string.IsNullOrWhiteSpace(request.AccountNumber) || request.AccountNumber.Length < 4 || request.AccountNumber.Length > 17 || !request.AccountNumber.All(char.IsDigit))
				return R.Fail<StringResponse>("InvalidAccountNumber", "The account number must be 4 to 17 digits.");
			if (m.TransferPayees.Any(p => p.Info.RoutingNumber == request.RoutingNumber && p.Info.AccountNumber == request.AccountNumber))
				return R.Fail<StringResponse>("TransferAccountExists", "That account is already one of your transfer accounts.");
			var random = new Random();
			var external = new TransferPayee
			{
				TrialDeposits = { random.Next(1, 99) / 100m, random.Next(1, 99) / 100m },
				Info = new TransferPayeeInfo
				{
					PayeeId = c.State.NextId(), AccountNumber = request.AccountNumber, RoutingNumber = request.RoutingNumber,
					AccountNickName = string.IsNullOrWhiteSpace(request.NickName) ? null : request.NickName.Trim(),
					AccountType = (request.AccountType ?? "").Contains("saving", StringComparison.OrdinalIgnoreCase) ? "Savings" : "Checking",
					InstitutionName = c.State.Institutions[request.RoutingNumber], FullName = m.FullName,
					PayeeStatus = PayeeStatus.INPROCESS, VerificationStatus = VerificationStatus.INPROCESS,
					TransferAccountType = TransferAccountType.External
				}
			};
			m.TransferPayees.Add(external);
			return R.Str(external.Info.PayeeId);
		}

		/// <summary>Nine digits, the ABA checksum, and a known institution.</summary>
		internal static bool RoutingValid(State state, string routing)
		{
			if (routing == null || routing.Length != 9 || !routing.All(char.IsDigit))
				return false;
			int[] weights = { 3, 7, 1, 3, 7, 1, 3, 7, 1 };
			var sum = routing.Select((ch, i) => (ch - '0') * weights[i]).Sum();
			return sum % 10 == 0 && state.Institutions.ContainsKey(routing);
		}

		public static BaseAPIResponse ValidateRouting(Call c)
		{
			var routing = c.Query("routingNumber")?.Trim();
			if (!RoutingValid(c.State, routing))
				return R.Fail<StringResponse>("InvalidRoutingNumber", "The routing number is not valid.");
			return R.Str(c.State.Institutions[routing]);
		}

		public static BaseAPIResponse DeleteTransferAccount(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.DeleteTransferAccount.Request>();
			var payee = c.Member.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == request.TransferAccountId);
			if (payee == null)
				return R.Fail<BooleanResponse>("TransferAccountNotFound", "The transfer account was not found.", 404);
			c.Member.TransferPayees.Remove(payee);
			c.Member.PendingTransfers.RemoveAll(t => t.FromId == payee.Info.PayeeId || t.ToId == payee.Info.PayeeId);
			return R.Bool(true);
		}

		/// <summary>Confirms an external account: the amount must be one of its two trial deposits.</summary>
		public static BaseAPIResponse VerifyDeposit(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.VerifyDeposit.Request>();
			var payee = c.Member.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == request.PayeeId);
			if (payee == null)
				return R.Fail<BooleanResponse>("TransferAccountNotFound", "The transfer account was not found.", 404);
			if (payee.Info.PayeeStatus == PayeeStatus.LOCKED)
				return R.Fail<BooleanResponse>("TransferAccountLocked", "This account is locked after too many tries. Please contact member services.");
			if (payee.TrialDeposits.Contains(request.AmountToVerify))
			{
				payee.Info.PayeeStatus = PayeeStatus.ACTIVE;
				payee.Info.VerificationStatus = VerificationStatus.VERIFIED;
				return R.Bool(true);
			}
			payee.FailedVerifications++;
			if (payee.FailedVerifications >= 3)
				payee.Info.PayeeStatus = PayeeStatus.LOCKED;
			return R.Fail<BooleanResponse>("InvalidDepositAmount", "That amount does not match a trial deposit.");
		}

		public static BaseAPIResponse UpdateNickname(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.UpdateNickName.Request>();
			var payee = c.Member.TransferPayees.FirstOrDefault(p => p.Info.PayeeId == request.PayeeId);
			if (payee == null)
				return R.Fail<BooleanResponse>("TransferAccountNotFound", "The transfer account was not found.", 404);
			payee.Info.AccountNickName = string.IsNullOrWhiteSpace(request.Nickname) ? null : request.Nickname.Trim();
			return R.Bool(true);
		}

		/// <summary>The dates a transfer between these two accounts may be made on, and the IRA contribution room.</summary>
		public static BaseAPIResponse TransferDates(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.Transfer.TransferDates.Request>();
			var from = Resolve(c, request.SourceAccountInfo);
			var to = Resolve(c, request.DestinationAccountInfo);
			if (to != null)
				ChooseSubAccount(to, c.Member, request.SubAccountId);
			if (from == null || to == null)
				return R.Fail<SelvaVan.Core.Models.API.Transfer.TransferDates.Response>("AccountNotFound", "The transfer accounts were not found.", 404);
			var external = from.External != null || to.External != null;
			var info = new SelvaVan.Core.Models.API.Transfer.TransferDates.TransferDateInfo
			{
				IsImmediateOnly = to.Owner != null && to.Owner != c.Member,
				IsTodayAvailable = !external,
				IsSaturdayAvailable = !external,
				IsSundayAvailable = !external,
				IsCurrentMonthAvailable = true,
				IsNextMonthAvailable = true,
				Holidays = c.State.Holidays,
				ProcessingDuration = external ? 2 : 0
			};
			if (to.Account is ShareInfo ira && (ira.IsRetirement || ira.IsHSA))
			{
				info.IsPriorYearAvailable = PriorYearRoom(ira) > 0;
				info.PriorYearRemainingBalance = PriorYearRoom(ira);
				info.CurrentYearRemainingBalance = ira.AllowableContributionThisYear - ira.ContributionsYearToDate;
			}
			return R.Ok(new SelvaVan.Core.Models.API.Transfer.TransferDates.Response { Info = info });
		}

		/// <summary>GET: the whole history; POST: filtered by dates and amounts (an amount bound of 0 is no bound).</summary>
		public static BaseAPIResponse History(Call c)
		{
			IEnumerable<TransferHistoryInfo> list = c.Member.TransferHistory;
			if (c.Request.Method == "POST")
			{
				var filter = c.Read<SelvaVan.Core.Models.API.Transfer.History.Request>();
				if (filter.StartDate != null) list = list.Where(h => h.ProcessDate.Date >= filter.StartDate.Value.Date);
				if (filter.EndDate != null) list = list.Where(h => h.ProcessDate.Date <= filter.EndDate.Value.Date);
				if (filter.AmountFrom > 0) list = list.Where(h => h.Amount >= filter.AmountFrom);
				if (filter.AmountTo > 0) list = list.Where(h => h.Amount <= filter.AmountTo);
			}
			return R.Ok(new SelvaVan.Core.Models.API.Transfer.GetTransferHistory.Response { Info = list.OrderByDescending(h => h.ProcessDate).ToList() });
		}
	}
}
