/*
 * Activation response; callers read the ActivatedCardInfo through the inherited Info.
 */
namespace SelvaVan.Core.Models.API.CardManagement.Activate
{
	public class Response : BaseAPIResponse<ActivatedCardInfo>
	{
	}
}
