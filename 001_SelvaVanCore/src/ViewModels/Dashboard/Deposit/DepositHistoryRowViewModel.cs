/*
 * Builds one table row for a deposit history entry, choosing its text by whether the deposit is
 * pending. Pending rows show the creation date and account description with no amount; other rows
 * show the localized deposit ID label and a formatted amount.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Deposit;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
	public class DepositHistoryRowViewModel : RowViewModel
	{
		public readonly DepositHistoryInfo Info;
		private string depositDescription;

		/// <summary>
		///     The deposit description.
		/// </summary>
		public string DepositDescription
		{
			get { return depositDescription; }
			private set { SetProperty(ref depositDescription, value); }
		}

		private string depositAmount;

		/// <summary>
		///     The deposit amount.
		/// </summary>
		public string DepositAmount
		{
			get { return depositAmount; }
			private set { SetProperty(ref depositAmount, value); }
		}
		
		public string DepositStatus => Info.DepositStatus;

		private bool pending;
		public bool Pending
		{
			get { return pending; }
			set { pending = value; }
		}

		public DepositHistoryRowViewModel(bool depositPending, DepositHistoryInfo info): base(true, true)
		{
			Info = info;

			// The escaped dots give a literal day.month.two-digit-year date joined to the account
			// description by a vertical bar.
			DepositDescription = depositPending
				? info.CreatedDate.ToString(@"dd\.MM\.yy") + " | " + info.AccountDescription
				: StringServices.LocalizedString(@"Deposit ID") + ": " + info.DepositId;
			if (!depositPending)
			{
				// Pending rows leave the amount null; 1234.5 becomes "1,234.50" regardless of the
				// device culture.
				DepositAmount = info.Amount.ToString(@"#,##0.00", Culture.USEnglish);
			}

			Pending = depositPending;
		}
	}
}
