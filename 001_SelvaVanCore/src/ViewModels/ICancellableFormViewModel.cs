namespace SelvaVan.Core.ViewModels
{
	/// <summary>
	/// A form that can also be cancelled through its cancel command.
	/// </summary>
	public interface ICancellableFormViewModel : IFormViewModel, ICancellableViewModel
	{
	}
}
