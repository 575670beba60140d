/*
 * Help result: Info maps string keys to HelpModel entries, and each entry holds titles and a list
 * of HelpQuestion items.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.Help
{
	public class HelpModel
	{
		public string Title;
		public string SubTitle;
		public IList<HelpQuestion> Questions;
	}

	public class HelpQuestion
	{
		public string q;
		public string a;
	}

	public class Response : BaseAPIResponse<Dictionary<string, HelpModel>>
	{
	}
}
