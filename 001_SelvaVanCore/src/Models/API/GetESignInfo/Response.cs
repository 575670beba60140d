/*
 * E-sign result; ESignInfoResult returns Info, which is typed by ESignInfo from the
 * ValidateSecureId models.
 */
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.GetESignInfo
{
	public class Response : BaseAPIResponse<ESignInfo>
	{
		public ESignInfo ESignInfoResult { get { return Info; } }
	}
}
