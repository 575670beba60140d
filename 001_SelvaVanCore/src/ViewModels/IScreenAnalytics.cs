/*
 * Declares one call that raises analytics for the current screen.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface IScreenAnalytics
	{
		void TriggerScreenAnalytics();
	}
}
