/*
 * Declares a settable message count and message button command for tab screens.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface IBaseTabViewModel
	{
		int MessageCount { get; set; }

		UserCommand MessageButtonAction { get; set; }
	}

}
