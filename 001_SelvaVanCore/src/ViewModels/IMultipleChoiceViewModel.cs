/*
 * Declares a settable observable list of options plus a command raised when a cell is selected.
 * Option types must implement IOptionViewModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IMultipleChoiceViewModel<T> : IMvxViewModel, IBaseViewModel, IDisposable where T : IOptionViewModel
	{
		ObservableCollection<T> Options { get; set; }

		ICommand CellSelectedCommand { get; }
	}
}
