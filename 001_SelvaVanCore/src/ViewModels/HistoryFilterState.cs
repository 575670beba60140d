/*
 * Lists history filter states. DEFAULT is first, so an unset value reads as DEFAULT.
 */
namespace SelvaVan.Core.ViewModels
{
	public enum HistoryFilterState
	{
		DEFAULT,
		ACTIVE,
		UNKNOWN,
		Date,
		Description,
		Both
	}
}
