/*
 * Declares filter handling for history lists: applying an incoming messenger filter update,
 * running the update, and checking whether a filter holds usable data.
 */
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels
{
	public interface IFilterableViewModel<Filter, FilterUpdatedMessage> where Filter : BaseHistoryFilter where FilterUpdatedMessage : MvxMessage
	{
		void UpdateFilters(FilterUpdatedMessage filterUpdatedMessage);

		Task DoUpdateFilterCommand();

		bool FilterContainsValidData(Filter filter);
	}
}
