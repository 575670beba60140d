/*
 * Declares a review screen with a header and subheader, an observable collection of table rows, a
 * row selection command and a command that completes the review.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IReviewViewModel : IMvxViewModel, IBaseViewModel, IDisposable, ILoadableViewModel
	{
		UserCommand CompleteReviewUserCommand { get; }
		string Header { get; }	
		string Subheader { get; }
		MvxObservableCollection<Table.RowViewModel> ReviewItems { get; }
		ICommand RowSelectedCommand { get; }
	}
}
