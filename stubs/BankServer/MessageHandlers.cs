// Stand-in for the bank's mobile API server (SelvaVan): ISecureMessagesService, and the inquiries about
// transfers and bill payments (SecureMessage/Inquire), which are filed as secure messages.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.SecureMessaging;

namespace SelvaVan.BankServer
{
	public static class MessageHandlers
	{
		static int[] Ids(string list) =>
			(list ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
				.Select(s => int.TryParse(s, out var i) ? i : -1).ToArray();

		/// <summary>The member's messages; the folder "Archive" lists archived ones, any other (or none) the active ones.</summary>
		public static BaseAPIResponse Messages(Call c)
		{
			var folder = c.Query("messageFolder");
			var status = string.Equals(folder, "Archive", StringComparison.OrdinalIgnoreCase) ? MessageStatus.MEMBER_ARCHIVED : MessageStatus.ACTIVE;
			return R.Ok(new SelvaVan.Core.Models.API.SecureMessaging.RetrieveMessages.Response
			{
				Info = c.Member.Messages.Where(m => m.MessageStatus == status).OrderBy(m => m.ThreadId).ThenBy(m => m.CreatedDate).ToList()
			});
		}

		/// <summary>Stores the member's message: a new thread, or a reply in the thread of ParentMessageId.</summary>
		public static BaseAPIResponse Compose(Call c)
		{
			var request = c.Read<SelvaVan.Core.Models.API.SecureMessaging.ComposeMessage.Request>();
			var m = c.Member;
			if (string.IsNullOrWhiteSpace(request.MessageBody))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please write your message.");
			if (request.MessageBody.Length > 2000)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "A message can be at most 2000 characters.");
			SecureMessageInfo parent = null;
			if (request.ParentMessageId.GetValueOrDefault() > 0)
			{
				parent = m.Messages.FirstOrDefault(x => x.Id == request.ParentMessageId.Value && x.MessageStatus != MessageStatus.MEMBER_DELETED);
				if (parent == null)
					return R.Fail<BooleanResponse>("MessageNotFound", "The message you are replying to was not found.", 404);
			}
			else if (string.IsNullOrWhiteSpace(request.Subject))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please enter a subject.");
			var category = c.State.MessageCategories.FirstOrDefault(x => x.MessageCategoryType == (parent?.CategoryType ?? request.MessageCategoryType));
			if (category == null)
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please choose a category.");
			var id = c.State.NextIntId();
			m.Messages.Add(new SecureMessageInfo
			{
				Id = id,
				ThreadId = parent?.ThreadId ?? id,
				Initiation = MessageInitiation.CUSTOMER,
				Category = MessageCategory.MAIL,
				CategoryType = category.MessageCategoryType,
				CategoryDescription = category.Description,
				From = m.FullName,
				To = "Member Services",
				Subject = parent != null ? (parent.Subject.StartsWith("RE: ") ? parent.Subject : "RE: " + parent.Subject) : request.Subject.Trim(),
				Body = request.MessageBody,
				IsRead = true,
				MessageStatus = MessageStatus.ACTIVE,
				CreatedDate = DateTime.Now
			});
			return R.Bool(true);
		}

		public static BaseAPIResponse Categories(Call c) =>
			R.Ok(new SelvaVan.Core.Models.API.SecureMessaging.MessageCategories.Response { Info = c.State.MessageCategories });

		public static BaseAPIResponse MarkAsRead(Call c)
		{
			var ids = Ids(c.Query("messageIds"));
			var found = c.Member.Messages.Where(x => ids.Contains(x.Id) && x.MessageStatus != MessageStatus.MEMBER_DELETED).ToList();
			if (found.Count == 0)
				return R.Fail<BooleanResponse>("MessageNotFound", "The messages were not found.", 404);
			foreach (var x in found)
				x.IsRead = true;
			return R.Bool(true);
		}

		public static BaseAPIResponse Delete(Call c)
		{
			var ids = Ids(c.Query("messageIds"));
			var found = c.Member.Messages.Where(x => ids.Contains(x.Id) && x.MessageStatus != MessageStatus.MEMBER_DELETED).ToList();
			if (found.Count == 0)
				return R.Fail<BooleanResponse>("MessageNotFound", "The messages were not found.", 404);
			foreach (var x in found)
				x.MessageStatus = MessageStatus.MEMBER_DELETED;
			return R.Bool(true);
		}

		/// <summary>An inquiry about a transfer or a bill payment (the two share this route): stored, and filed as a message to member services.</summary>
		public static BaseAPIResponse Inquire(Call c)
		{
			var body = c.Json();
			var transactionId = (string)body["TransactionId"];
			var comment = (string)body["Comment"];
			var inquiryType = body["InquiryType"]?.ToString();
			var m = c.Member;
			if (string.IsNullOrWhiteSpace(comment))
				return R.Fail<BooleanResponse>(R.InvalidRequest, "Please tell us about the transaction.");
			var transfer = m.TransferHistory.FirstOrDefault(h => h.Id == transactionId);
			var payment = m.Payments.FirstOrDefault(p => p.PaymentId == transactionId);
			if (transfer == null && payment == null)
				return R.Fail<BooleanResponse>("TransactionNotFound", "The transaction was not found.", 404);
			if (payment != null)
			{
				var payee = m.Payees.FirstOrDefault(p => p.PayeeId == payment.ToPayeeId);
				StoreInquiry(c, "BillPay", transactionId, payment.FromAccount, comment, inquiryType, MessageCategoryTypes.BILL_PAY_TRANS_INQ,
					"Inquiry: payment of " + payment.Amount.ToString("C") + " to " + (payee?.NickName ?? payee?.PayeeName) + " on " + payment.WithdrawDate.ToString("MM/dd/yyyy"));
			}
			else
				StoreInquiry(c, "Transfer", transactionId, (string)body["AccountId"], comment, inquiryType, MessageCategoryTypes.TRX_INQ,
					"Inquiry: transfer of " + transfer.Amount.ToString("C") + " from " + transfer.FromAccount + " to " + transfer.ToAccount);
			return R.Bool(true);
		}

		internal static void StoreInquiry(Call c, string kind, string transactionId, string accountId, string comment, string inquiryType, MessageCategoryTypes category, string subject)
		{
			var m = c.Member;
			m.Inquiries.Add(new Inquiry { Kind = kind, TransactionId = transactionId, AccountId = accountId, Comment = comment, InquiryType = inquiryType, Created = DateTime.Now });
			var id = c.State.NextIntId();
			m.Messages.Add(new SecureMessageInfo
			{
				Id = id, ThreadId = id, Initiation = MessageInitiation.CUSTOMER, Category = MessageCategory.MAIL, CategoryType = category,
				CategoryDescription = c.State.MessageCategories.FirstOrDefault(x => x.MessageCategoryType == category)?.Description ?? kind + " inquiry",
				From = m.FullName, To = "Member Services", Subject = subject,
				Body = (inquiryType != null ? "[" + inquiryType + "] " : "") + comment,
				IsRead = true, MessageStatus = MessageStatus.ACTIVE, CreatedDate = DateTime.Now
			});
		}
	}
}
