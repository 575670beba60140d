/*
 * Lists the display states of a dashboard account. OverDrawn is first, so it is the default value.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public enum AccountState
	{
		OverDrawn,
		Share,
		CreditCard,
		Regular,
		NoImage,
		Loading,
		OnTime,
		Overdue,
		Asset,
		Liability,
		New,
		Key,
		Mortgage,
		PositivePay,
		LockCard
	}
}
