/*
 * Groups deposit rows into a table section and marks the section pending if any row is pending.
 */
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
	public class DepositHistorySectionViewModel : SectionViewModel<DepositHistoryRowViewModel>
	{
		public readonly bool Pending;

		public DepositHistorySectionViewModel(IList<DepositHistoryRowViewModel> items, string sectionName,
			MvxViewModel parent) : base(items, sectionName, parent)
		{
			// An empty list gives false.
			Pending = items.Select(row => row.Pending).Contains(true);
		}
	}
}
