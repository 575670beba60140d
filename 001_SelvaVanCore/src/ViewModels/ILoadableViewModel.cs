using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels
{
	/// <summary>
	/// A screen that shows a busy state while it loads; it is what view models hand to the Load calls.
	/// </summary>
	public interface ILoadableViewModel : ILoadable
	{
	}
}
