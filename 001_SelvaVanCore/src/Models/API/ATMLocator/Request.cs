/*
 * Request fields for an ATM locator call, with Offset starting at zero.
 */
namespace SelvaVan.Core.Models.API.ATMLocator
{
    public class Request : BaseAPIRequest
    {
		public string Address;
		public string Latitude;
		public string Longitude;
		public string ServiceType;
		public float Offset = 0;
	}
}
