/*
 * Declares one asynchronous call that applies the current history filter.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels
{
	public interface IHistoryFiltersViewModel
	{
		Task DoUpdateFilter();
	}
}
