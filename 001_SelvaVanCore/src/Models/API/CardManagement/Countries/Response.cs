/*
 * Country list response; Countries returns the inherited Info list of CountryInfo entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.CardManagement.Countries
{
	public class Response : BaseAPIResponse<IList<CountryInfo>>
	{
		public IList<CountryInfo> Countries{ get{ return Info; } }
	}
}
