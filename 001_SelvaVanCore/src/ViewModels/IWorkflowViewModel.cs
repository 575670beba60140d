/*
 * Adds a read-only progress value to a cancellable form used as a workflow step.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IWorkflowViewModel : IMvxViewModel, ICancellableFormViewModel, IDisposable
	{
		double Progress { get; }
	}
}
