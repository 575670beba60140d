/*
 * Phone-number settings: CustomerCare, Fraud and Visa return their payload fields unchanged, and
 * Visa maps the uppercase VISA field.
 */
namespace SelvaVan.Core.Models.API.Configuration.PhoneNumber
{
	public sealed class Response : BaseAPIResponse<PhoneNumberResponse>
	{
		public string CustomerCare => Info.CustomerCare;

		public string Fraud => Info.Fraud;

		public string Visa => Info.VISA;
	}

	public sealed class PhoneNumberResponse
	{
		public string CustomerCare;
		public string Fraud;
		public string VISA;
	}
}
