/*
 * Country entry pairing a code with its display name.
 */
namespace SelvaVan.Core.Models.API.CardManagement.Countries
{
	public class CountryInfo
	{
		public string CountryCode;
		public string CountryName;
	}
}
