/*
 * Declares an asynchronous cancel command for screens that can be cancelled.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface ICancellableViewModel
	{
		AsyncUserCommand CancelUserCommand { get; }
	}
}
