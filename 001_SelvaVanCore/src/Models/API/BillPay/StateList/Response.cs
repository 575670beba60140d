/*
 * State list response whose Info is a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.StateList
{
	public sealed class Response : BaseAPIResponse<Dictionary<string, string>>
	{
	}
}
