/*
 * Declares one platform hook that opens an app update page from a URL string.
 */
namespace SelvaVan.Core.Services.Platform
{
	public interface IAppUpdateService
	{
		void LaunchAppUpdateSite(string appUpdateUrl);
	}
}
