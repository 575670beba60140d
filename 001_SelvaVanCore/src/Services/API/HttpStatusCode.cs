namespace SelvaVan.Core.Services.API
{
    /// <summary>
    /// Status codes the server sends in BaseAPIResponse.HttpStatusCode that the app tests for.
    /// </summary>
    public enum HttpStatusCode
    {
        /// <summary>
        /// The session behind the request has expired or is no longer known.
        /// </summary>
        NoHealth = 401
    }
}
