/*
 * Declares one asynchronous call that reloads a view model.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels
{
	public interface IReloadableViewModel
	{
		Task ReloadViewModel();
	}
}
