/*
 * Response whose payload is a secure-ID check result, exposed as ValidateSecureIdInfo.
 */
namespace SelvaVan.Core.Models.API.ValidateSecureId
{
    public class Response : BaseAPIResponse<ValidateSecureIdResult>
    {
        public ValidateSecureIdResult ValidateSecureIdInfo => Info;
    }
}
