// Stand-in for the bank's mobile API server (SelvaVan): ICardManagementService. Cards (debit, credit, ATM) are
// activated, reported lost or stolen, replaced and ordered, each changing the card's state (and issuing the new
// card, and charging the delivery fee); travel notifications are stored; credit card payments move money.
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;
using SelvaVan.Core.Models.API.CardManagement.CreditCardPayment;
using SelvaVan.Core.Models.API.CardManagement.DeliveryOptions;
using SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit;
using SelvaVan.Core.Models.API.CardManagement.NewCardSubmit;
using SelvaVan.Core.Models.API.CardManagement.TravelNotification;
using TransferAccountInfo = SelvaVan.Core.Models.API.Transfer.Accounts.TransferAccountInfo;
using TravelResponse = SelvaVan.Core.Models.API.CardManagement.TravelNotification.Response;

namespace SelvaVan.BankServer
{
	public static class CardHandlers
	{
		public const string Active = "ACTIVE";
		public const string Inactive = "INACTIVE";

		static Card FindCard(Member m, string number) =>
			string.IsNullOrWhiteSpace(number) ? null : m.Cards.FirstOrDefault(k => k.CardNumber == number.Replace(" ", "").Replace("-", ""));

		static string Last4(string number) => number.Substring(Math.Max(0, number.Length - 4));

		static CardInfo Describe(Card k) => new CardInfo
		{
			CardNumber = k.CardNumber, CardDescription = k.CardDescription, CardType = k.CardType, ShareID = k.ShareID, ShareDescription = k.ShareDescription
		};

		static ReplaceCardInfo DescribeForReplace(Card k, bool available, string why)
		{
			var info = new ReplaceCardInfo
			{
				CardNumber = k.CardNumber, CardDescription = k.CardDescription, CardType = (CardInfoType)Enum.Parse(typeof(CardInfoType), k.Kind), ShareID = k.ShareID,
				ShareDescription = k.ShareDescription, NameOnCard = k.NameOnCard, IsAvailable = available
			};
			if (!available)
				info.Message = R.Message("EKWL-0001", why, "Information");
			return info;
		}

		public static BaseAPIResponse AtmRebate(Call c)
		{
			if (c.Member.AtmRebate == null)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.AtmRebate.Response>("cardmgmtFeatureNotAvailable", "ATM rebates are not available for your accounts.");
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.AtmRebate.Response { Info = c.Member.AtmRebate });
		}

		public static BaseAPIResponse FeatureList(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.FeatureList.Response { Info = c.Member.CardFeatures });

		public static BaseAPIResponse JointOwners(Call c) =>
			R.Ok(new TravelResponse
			{
				Info = new TravelNotificationInfo
				{
					IsAvailable = c.Member.JointOwners.Count > 0,
					MemberName = c.Member.FullName,
					JointOwners = c.Member.JointOwners.ToDictionary(j => j.Key, j => j.Value.Select(n => FindCard(c.Member, n)).Where(k => k != null).Select(Describe).ToList())
				}
			});

		/// <summary>The active cards, also by owner (the app lists them in a section per owner: the member's own, then each joint owner's).</summary>
		public static BaseAPIResponse TravelCards(Call c)
		{
			var owners = new Dictionary<string, List<CardInfo>> { [c.Member.FullName] = c.Member.Cards.Where(k => k.Status == Active).Select(Describe).ToList() };
			foreach (var j in c.Member.JointOwners)
				owners[j.Key] = j.Value.Select(n => FindCard(c.Member, n)).Where(k => k?.Status == Active).Select(Describe).ToList();
			return R.Ok(new TravelResponse
			{
				Info = new TravelNotificationInfo
				{
					IsAvailable = true,
					MemberName = c.Member.FullName,
					Cards = c.Member.Cards.Where(k => k.Status == Active).Select(Describe).ToList(),
					JointOwners = owners
				}
			});
		}

		public static BaseAPIResponse SubmitTravel(Call c)
		{
			var info = c.Read<SelvaVan.Core.Models.API.CardManagement.TravelNotification.Request>().TravelNotificationInfo;
			if (info?.Cards == null || info.Cards.Count == 0 || info.Cards.Any(k => FindCard(c.Member, k.CardNumber)?.Status != Active))
				return R.Fail<TravelResponse>(R.InvalidRequest, "Please choose the active cards you will travel with.");
			if (string.IsNullOrWhiteSpace(info.Destinations))
				return R.Fail<TravelResponse>(R.InvalidRequest, "Please enter your destinations.");
			var max = int.TryParse(c.State.Config.TravelNotificationMaxAllowedDays, out var days) ? days : 90;
			if (info.DepartureDate.Date < DateTime.Today || info.ReturnDate.Date < info.DepartureDate.Date)
				return R.Fail<TravelResponse>(R.InvalidRequest, "Please check your travel dates.");
			if ((info.ReturnDate.Date - info.DepartureDate.Date).TotalDays > max)
				return R.Fail<TravelResponse>(R.InvalidRequest, "A travel notification can cover at most " + max + " days.");
			info.IsAvailable = true;
			info.MemberName = info.MemberName ?? c.Member.FullName;
			c.Member.TravelNotifications.Add(info);
			return R.Ok(new TravelResponse { Info = info });
		}

		public static BaseAPIResponse CardsToReplace(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.CardsToReplace.Response
			{
				Info = c.Member.Cards.Where(k => k.Status != "CLOSED").Select(k => DescribeForReplace(k, k.Status == Active,
					k.Status == Inactive ? "This card is not activated yet." : "This card was reported " + k.Status.ToLowerInvariant() + "; its replacement is on the way.")).ToList()
			});

		public static BaseAPIResponse LostStolenCards(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.CardsToReplace.Response
			{
				Info = c.Member.Cards.Where(k => k.Status == Active || k.Status == Inactive).Select(k => DescribeForReplace(k, true, null)).ToList()
			});

		/// <summary>The last four digits of the member's SSN; too many wrong tries lock the card feature.</summary>
		public static BaseAPIResponse ValidateSsn(Call c)
		{
			var m = c.Member;
			if (m.FailedSsns >= c.State.Config.MaxSsnAttempts)
				return R.Fail<BooleanResponse>("CMInvalidSSNLockOutSsnMsg", "Card replacement is locked after too many tries. Please call member services.", 403);
			var ssn = c.Read<SelvaVan.Core.Models.API.CardManagement.ValidateSSN.ValidateSSNRequest>().SSN?.Trim();
			if (ssn != null && ssn.Length == 4 && m.SSN.EndsWith(ssn, StringComparison.Ordinal))
			{
				m.FailedSsns = 0;
				return R.Bool(true);
			}
			m.FailedSsns++;
			if (m.FailedSsns >= c.State.Config.MaxSsnAttempts)
				return R.Fail<BooleanResponse>("CMInvalidSSNLockOutSsnMsg", "Card replacement is locked after too many tries. Please call member services.", 403);
			return R.Fail<BooleanResponse>("CMInvalidSSN", "The last four digits of your SSN do not match our records.");
		}

		public static BaseAPIResponse MemberNames(Call c)
		{
			var card = FindCard(c.Member, c.Read<SelvaVan.Core.Models.API.CardManagement.MemberNames.Request>().CardNumber);
			if (card == null)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.MemberNames.Response>("CMInvalidCard", "The card was not found.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.MemberNames.Response { Info = c.Member.CardHolders });
		}

		public static BaseAPIResponse TransferAccounts(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.Transfer.Accounts.Response
			{
				Info = c.Member.Shares.Where(s => !AccountHandlers.IsClosed(s) && (s.IsChecking || s.IsSavings)).Select(TransferHandlers.Describe).ToList()
			});

		public static BaseAPIResponse DeliveryOptions(Call c)
		{
			if (!Enum.TryParse<DeliveryFeatureType>(c.Query("feature"), true, out var feature))
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.DeliveryOptions.Response>(R.InvalidRequest, "Unknown card feature.");
			var options = c.State.DeliveryOptions.Where(o => feature == DeliveryFeatureType.LostStolen || o.ShippingType != DeliveryOptsShippingType.NONEWCARD).ToList();
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.DeliveryOptions.Response
			{
				Info = new OrderCardDeliveryInfo { CardDeliveryOptions = options, InitTransferFlow = options.Any(o => o.Cost > 0) }
			});
		}

		public static BaseAPIResponse LossLocations(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.Locations.Response
			{
				Info = Enum.GetValues(typeof(CreditCardLossLocation)).Cast<CreditCardLossLocation>()
					.ToDictionary(l => l, l => l == CreditCardLossLocation.UNKNOWN ? "Dining / unknown" : System.Globalization.CultureInfo.InvariantCulture.TextInfo.ToTitleCase(l.ToString().Replace("_", "/").ToLowerInvariant()))
			});

		public static BaseAPIResponse Countries(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.Countries.Response { Info = c.State.Countries });

		/// <summary>The delivery fee of the option, taken from the chosen account (or the card's own share); null when it can be paid.</summary>
		static BooleanResponse ChargeDelivery(Call c, Card card, string option, TransferAccountInfo from)
		{
			var delivery = c.State.DeliveryOptions.FirstOrDefault(o => string.Equals(o.ShippingType.ToString(), option, StringComparison.OrdinalIgnoreCase));
			if (delivery == null)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please choose how the card is delivered.");
			if (delivery.Cost <= 0)
				return null;
			var account = c.Member.FindShare(from?.AccountId ?? card?.ShareID);
			if (account == null)
				return R.Fail<BooleanResponse>("AccountNotFound", "Please choose the account that pays the delivery fee.", 404);
			if (delivery.Cost > account.AvailableBalance)
				return R.Fail<BooleanResponse>("InsufficientFunds", "The available balance of " + Ledger.Label(account) + " does not cover the " + delivery.Cost.ToString("C") + " delivery fee.");
			Ledger.Post(c.State, c.Member, account, -delivery.Cost, "Card delivery fee", delivery.Description);
			return null;
		}

		/// <summary>A new card in place of the old one, waiting for activation.</summary>
		static Card Issue(Call c, Card old, string delivery, string name = null)
		{
			var prefix = old.CardNumber.Substring(0, 12);
			string number;
			do number = prefix + (c.State.NextIntId() % 10000).ToString("D4"); while (c.Member.Cards.Any(k => k.CardNumber == number));
			var card = new Card
			{
				CardNumber = number,
				Kind = old.Kind, CardType = old.CardType, ShareID = old.ShareID, ShareDescription = old.ShareDescription,
				NameOnCard = name ?? old.NameOnCard, Status = Inactive, DeliveryOptionType = delivery, StatusDate = DateTime.Now
			};
			card.CardDescription = old.CardDescription.Substring(0, Math.Max(0, old.CardDescription.Length - 4)) + Last4(card.CardNumber);
			c.Member.Cards.Add(card);
			return card;
		}

		public static BaseAPIResponse SubmitReplace(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.CardManagement.ReplaceCardSubmit.Request>();
			var card = FindCard(c.Member, request.CardNumber);
			if (card == null || card.Status != Active)
				return R.Fail<BooleanResponse>("CMInvalidCard", "That card can't be replaced.", 404);
			// The app asks for the last four digits of the SSN for debit cards only.
			if (card.Kind == "Debit" && (request.SSN == null || !c.Member.SSN.EndsWith(request.SSN.Trim(), StringComparison.Ordinal) || request.SSN.Trim().Length != 4))
				return R.Fail<BooleanResponse>("CMInvalidSSN", "The last four digits of your SSN do not match our records.");
			var holder = c.Member.CardHolders.FirstOrDefault(h => h.PersonId == request.PersonId);
			if (!string.IsNullOrEmpty(request.PersonId) && holder == null)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please choose the name for the new card.");
			var error = ChargeDelivery(c, card, request.DeliveryOptionType, request.TransferAccount);
			if (error != null)
				return error;
			card.Status = "CLOSED";
			card.StatusReason = "Replaced";
			card.StatusDate = DateTime.Now;
			Issue(c, card, request.DeliveryOptionType, holder?.Name);
			return R.Bool(true);
		}

		public static BaseAPIResponse SubmitLostStolenCredit(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.CardManagement.LostStolenCreditSubmit.Request>();
			var card = FindCard(c.Member, request.CardNumber);
			if (card == null || card.Kind != "Credit" || card.Status != Active && card.Status != Inactive)
				return R.Fail<BooleanResponse>("CMInvalidCard", "That credit card can't be reported here.", 404);
			if (!Enum.TryParse<CardStatusReason>(request.Reason, true, out var reason))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please say whether the card was lost or stolen.");
			card.Status = reason.ToString();
			card.StatusReason = request.Location;
			card.LossLocation = request.Location + (string.IsNullOrEmpty(request.State) ? "" : ", " + request.State) + (string.IsNullOrEmpty(request.Country) ? "" : ", " + request.Country);
			card.PossibleFraud = request.PossibleFraud;
			card.StatusDate = DateTime.Now;
			Issue(c, card, DeliveryOptsShippingType.STANDARD.ToString());
			return R.Bool(true);
		}

		public static BaseAPIResponse SubmitLostStolenDebit(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.CardManagement.LostStolenDebitSubmit.Request>();
			var card = FindCard(c.Member, request.CardNumber);
			if (card == null || card.Kind == "Credit" || card.Status != Active && card.Status != Inactive)
				return R.Fail<BooleanResponse>("CMInvalidCard", "That card can't be reported here.", 404);
			if (!Enum.TryParse<CardStatusReason>(request.Reason, true, out var reason))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please say whether the card was lost or stolen.");
			var newCard = !string.Equals(request.DeliveryOptionType, DeliveryOptsShippingType.NONEWCARD.ToString(), StringComparison.OrdinalIgnoreCase);
			if (newCard)
			{
				var error = ChargeDelivery(c, card, request.DeliveryOptionType, request.TransferAccount);
				if (error != null)
					return error;
			}
			card.Status = reason.ToString();
			card.StatusDate = DateTime.Now;
			if (newCard)
				Issue(c, card, request.DeliveryOptionType);
			return R.Bool(true);
		}

		/// <summary>Activates a card waiting for activation; wrong numbers count, the last try is told, then the feature locks.</summary>
		public static BaseAPIResponse Activate(Call c)
		{
			var m = c.Member;
			var max = c.State.Config.MaxCardAttempts;
			if (m.FailedCardNumbers >= max)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.Activate.Response>("CMActivateFeatureLock", "Card activation is locked after too many tries. Please call member services.", 403);
			var card = FindCard(m, c.Read<SelvaVan.Core.Models.API.CardManagement.Activate.Request>().CardNumber);
			if (card == null || card.Status != Inactive)
			{
				m.FailedCardNumbers++;
				if (m.FailedCardNumbers >= max)
					return R.Fail<SelvaVan.Core.Models.API.CardManagement.Activate.Response>("CMActivateFeatureLock", "Card activation is locked after too many tries. Please call member services.", 403);
				if (m.FailedCardNumbers == max - 1)
					return R.Fail<SelvaVan.Core.Models.API.CardManagement.Activate.Response>("CMInvalidCardLastAttempt", "That card number is not valid for activation. You have one try left.");
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.Activate.Response>("CMInvalidCard", "That card number is not valid for activation.");
			}
			m.FailedCardNumbers = 0;
			card.Status = Active;
			card.StatusDate = DateTime.Now;
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.Activate.Response
			{
				Info = new SelvaVan.Core.Models.API.CardManagement.Activate.ActivatedCardInfo { IsActivated = true, ActivatedCardType = card.CardType }
			});
		}

		public static BaseAPIResponse NewCardAccounts(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.CardManagement.NewCardAccounts.Response { Info = c.Member.NewCardAccounts });

		public static BaseAPIResponse NewCardTypes(Call c)
		{
			if (c.Member.NewCardAccounts.All(a => a.ShareID != c.Query("id")))
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.NewCardTypes.Response>("AccountNotFound", "A card can't be ordered for that account.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.NewCardTypes.Response { Info = c.Member.NewCardTypes });
		}

		public static BaseAPIResponse NewCardNames(Call c)
		{
			if (c.Member.NewCardAccounts.All(a => a.ShareID != c.Query("id")))
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.NewCardNames.Response>("AccountNotFound", "A card can't be ordered for that account.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.NewCardNames.Response { Info = c.Member.CardHolders });
		}

		public static BaseAPIResponse SubmitNewCard(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Request>();
			var m = c.Member;
			var account = m.NewCardAccounts.FirstOrDefault(a => a.ShareID == request.ShareId);
			var share = m.FindShare(request.ShareId);
			var holder = m.CardHolders.FirstOrDefault(h => h.PersonId == request.PersonId);
			var type = m.NewCardTypes.FirstOrDefault(t => t.CardType.ToString() == request.CardType) ?? (m.NewCardTypes.Count == 1 ? m.NewCardTypes[0] : null);
			if (account == null || share == null)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Response>("AccountNotFound", "A card can't be ordered for that account.", 404);
			if (holder == null || type == null)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Response>(R.InvalidRequest, "Please choose the card and the name on it.");
			var error = ChargeDelivery(c, new Card { ShareID = share.Id }, request.DeliveryOptionType, request.TransferAccount);
			if (error != null)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Response>(error.Messages[0].MessageCode, error.Messages[0].Message);
			var template = new Card
			{
				CardNumber = "400012345678" + "0000", Kind = "Debit", CardType = CardInfoType.VisaDebitCard, ShareID = share.Id,
				ShareDescription = share.Description, NameOnCard = holder.Name, CardDescription = type.CardDescription + " ending 0000"
			};
			Issue(c, template, request.DeliveryOptionType, holder.Name);
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.NewCardSubmit.Response { Info = NewCardStatusOption.APPROVED });
		}

		static PaymentInfo PaymentInfoOf(Call c, CreditCardInfo card)
		{
			var checking = c.Member.Shares.FirstOrDefault(s => s.IsChecking && !AccountHandlers.IsClosed(s));
			var savings = c.Member.Shares.FirstOrDefault(s => s.IsSavings && !AccountHandlers.IsClosed(s));
			DateTime.TryParse(card.PaymentDueDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var due);
			return new PaymentInfo
			{
				CardNumber = card.Id, CheckingAccount = checking?.Id, SavingsAccount = savings?.Id,
				RoutingNumber = c.State.Config.Public?.ALDEVOROUTING, FinancialInstitutionName = "SelvaVan",
				CurrentBalance = card.Balance, LastStatementBalAmount = card.LastStatementBalance, MinimumPaymentDueAmount = card.MinimumPaymentDue,
				NextPaymentDueDate = due, HasExternalAccountSetup = c.Member.TransferPayees.Any(p => p.Info.TransferAccountType == SelvaVan.Core.Models.API.Transfer.TransferAccountType.External)
			};
		}

		public static BaseAPIResponse CreditCardPaymentInfo(Call c)
		{
			var number = c.Query("cardNumber");
			var cards = c.Member.CreditCards.Where(k => string.IsNullOrEmpty(number) || k.Id == number).ToList();
			if (cards.Count == 0)
				return R.Fail<SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response>("CMInvalidCard", "The credit card was not found.", 404);
			return R.Ok(new SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Response { Info = cards.Select(k => PaymentInfoOf(c, k)).ToList() });
		}

		public static BaseAPIResponse CreditCardPaymentAccounts(Call c) => TransferAccounts(c);

		/// <summary>Pays the card: the statement balance, the minimum, the whole balance or a fixed amount, from an own account or an external one.</summary>
		public static BaseAPIResponse SubmitCreditCardPayment(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.CardManagement.CreditCardPayment.Request>();
			var m = c.Member;
			var card = m.CreditCards.FirstOrDefault(k => k.Id == request.CardNumber);
			if (card == null)
				return R.Fail<BooleanResponse>("CMInvalidCard", "The credit card was not found.", 404);
			var amount = request.IsPayingStatementBalance ? card.LastStatementBalance
				: request.IsPayingMinimumPayment ? card.MinimumPaymentDue
				: request.IsPayingOutstandingBalance ? card.Balance
				: request.PaymentAmount;
			if (amount <= 0)
				return R.Fail<BooleanResponse>("InvalidAmount", "Please enter an amount greater than zero.");
			if (amount > card.Balance)
				return R.Fail<BooleanResponse>("InvalidAmount", "The payment is more than the card's balance of " + card.Balance.ToString("C") + ".");
			if (request.IsInternal)
			{
				var from = m.FindShare(request.SourceAccount?.AccountId ?? request.CheckingAccount ?? request.SavingsAccount);
				if (from == null)
					return R.Fail<BooleanResponse>("AccountNotFound", "Please choose the account to pay from.", 404);
				if (amount > from.AvailableBalance)
					return R.Fail<BooleanResponse>("InsufficientFunds", "The available balance of " + Ledger.Label(from) + " is not enough for this payment.");
				Ledger.Post(c.State, m, from, -amount, "Payment to " + card.Description, null);
			}
			else if (!TransferHandlers.RoutingValid(c.State, request.RoutingNumber) || string.IsNullOrWhiteSpace(request.CheckingAccount ?? request.SavingsAccount))
				return R.Fail<BooleanResponse>("InvalidRoutingNumber", "The routing or account number is not valid.");
			Ledger.Post(c.State, m, card, amount, "Payment - thank you", request.IsInternal ? null : "From account at " + c.State.Institutions[request.RoutingNumber]);
			card.MinimumPaymentDue = Math.Max(0, card.MinimumPaymentDue - amount);
			return R.Bool(true);
		}
	}
}
