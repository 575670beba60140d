/*
 * Bundles a transaction, its account info and two account flags into one object whose public
 * fields are all set by the constructor.
 */
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class TransactionDetailParameters
	{
		public TransactionInfo Transaction;
		public BaseAccountInfo Info;
		public bool IsCreditCard;
		public bool IsClosed;

		public TransactionDetailParameters(TransactionInfo transaction, BaseAccountInfo info, bool isCreditCard, bool isClosed)
		{
			Transaction = transaction;
			Info = info;
			IsCreditCard = isCreditCard;
			IsClosed = isClosed;
		}
	}
}
