/*
 * Carries only the SSN string for validation.
 */
namespace SelvaVan.Core.Models.API.CardManagement.ValidateSSN
{
	public class ValidateSSNRequest : BaseAPIRequest
	{
		public string SSN;
	}
}
