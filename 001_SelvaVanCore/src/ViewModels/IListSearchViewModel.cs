/*
 * Combines a searchable option list with a string query entry. UpdateQuery is asynchronous,
 * ClearQuery is synchronous, and CompleteUserCommand finishes the search.
 */
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IListSearchViewModel<T> : ILoadableViewModel, IFieldEntryViewModel<string>, IBaseViewModel, IMultipleChoiceViewModel<T> where T : IOptionViewModel
	{
		AsyncUserCommand CompleteUserCommand { get; }	
		Task UpdateQuery();
		void ClearQuery();
	}
}
