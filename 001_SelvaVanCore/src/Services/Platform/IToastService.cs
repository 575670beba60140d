/*
 * Declares one platform hook that shows a short message, with the duration defaulting to 2.
 */
namespace SelvaVan.Core.Services.Platform
{
	public interface IToastService
	{
		void ShowToast(string message, double duration = 2);
	}
}
