/*
 * Declares a form with a header, a subheader and an asynchronous completion command.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IFormViewModel : IMvxViewModel, IBaseViewModel, IDisposable
	{
		string Header { get; }
		string Subheader { get; }
		AsyncUserCommand CompleteUserCommand { get; }
	}
}
