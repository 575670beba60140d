/*
 * Payee request whose fields all default to the empty string, so any field left unset holds empty
 * text rather than null.
 */
namespace SelvaVan.Core.Models.API.BillPay.AddPayee
{
	public sealed class Request : BaseAPIRequest
	{
		public string PayeeId = "";
		public string NameOnAccount = "";
		public string AccountNumber = "";
		public string PayeeName = "";
		public string NickName = "";
		public string AddressLine1 = "";
		public string AddressLine2 = "";
		public string City = "";
		public string State = "";
		public string ZipCode = "";
		public string Phone = "";
	}
}
