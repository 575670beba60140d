/*
 * Disclaimer texts: each property returns one uppercase field of the LinksResponse payload. This
 * LinksResponse is a separate class from the one with the same name in the Links namespace, which
 * has different fields.
 */
namespace SelvaVan.Core.Models.API.Configuration.Disclaimers
{
	public sealed class Response : BaseAPIResponse<LinksResponse>
	{
		public string BillPay => Info.BILLPAY;

		public string ESign => Info.ESIGN;

		public string RdcEnrollment => Info.RDCENROLLMENT;

		public string TrxAchAccount => Info.TRXACHACCOUNT;

		public string RdcTrx => Info.RDCTRX;

		public string PycText => Info.PYCTEXT;
        
		public string ATMCardDisclaimer => Info.ATMCARDDISCLAIMER;
	}

	public sealed class LinksResponse
	{
		public string BILLPAY;
		public string ESIGN;
		public string RDCENROLLMENT;
		public string TRXACHACCOUNT;
		public string RDCTRX;
		public string PYCTEXT;
		public string ATMCARDDISCLAIMER;
	}
}
