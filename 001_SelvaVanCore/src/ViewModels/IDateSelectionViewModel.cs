/*
 * Exposes a calendar view model for screens that select a date.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface IDateSelectionViewModel
	{
		CalendarViewModel CalendarViewModel { get; }
	}
}
