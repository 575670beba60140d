/*
 * Outcome of a secure-ID check: validity flag, ESignInfo and platform token.
 */
namespace SelvaVan.Core.Models.API.ValidateSecureId
{
    public class ValidateSecureIdResult
    {
        public ESignInfo ESign;
        public bool IsValidSecureId;
        public string PlatformToken { get; set; }
    }
}
