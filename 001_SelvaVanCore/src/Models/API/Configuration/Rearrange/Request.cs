namespace SelvaVan.Core.Models.API.Configuration.Rearrange
{
	/// <summary>
	/// The pipe-delimited order of the account ids sets the new account order.
	/// </summary>
	public class Request : BaseAPIRequest
	{
		/// <summary>
		/// Pipe delimited list of account ids. ex. 2|345|22
		/// </summary>
		public string AccountIds;
	}
}
