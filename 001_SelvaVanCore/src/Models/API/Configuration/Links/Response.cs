/*
 * Link settings: each property returns one uppercase field of the payload and reads Info on every
 * access. This LinksResponse differs from the Disclaimers class of the same name, so code that
 * uses both namespaces must qualify it.
 */
namespace SelvaVan.Core.Models.API.Configuration.Links
{
	public sealed class Response : BaseAPIResponse<LinksResponse>
	{
		public string NMA => Info.NMA;

		public string NewUser => Info.NEWUSER;

		public string Legal => Info.LEGAL;

		public string RecoverCred => Info.RECOVERCRED;

		public string PFM => Info.PFM;

		/// <summary>
		/// This property keeps the payload's uppercase name, unlike the properties around it.
		/// </summary>
		public string REFERFRIEND => Info.REFERFRIEND;
        
		public string ATMAccountAgreement => Info.ATMACCOUNTAGREEMENT;
        
		public string ATMFeeSchedule => Info.ATMFEESCHEDULE;        
		public string ResetAccess => Info.RESETACCESS;
        
		public string Accessibility => Info.ACCESSIBILITY;
	}

	public sealed class LinksResponse
	{
		public string NMA;
		public string NEWUSER;
		public string LEGAL;
		public string RECOVERCRED;
		public string PFM;
		public string REFERFRIEND;
		public string ATMACCOUNTAGREEMENT;
		public string ATMFEESCHEDULE;
		public string RESETACCESS;
		public string ACCESSIBILITY;
	}
}
