/*
 * Declares an error callback whose message and context arguments default to null when omitted.
 */
namespace SelvaVan.Core.ViewModels
{
	public delegate void ErrorEventHandler(object sender, string errorMessage = null, object errorContext = null);
}
