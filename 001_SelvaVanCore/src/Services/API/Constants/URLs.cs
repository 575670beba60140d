namespace SelvaVan.Core.Services.API.Constants
{
    using System;

    /// <summary>
    /// Single place holding the service root shared by the API clients.
    /// </summary>
    public static class URLs
    {
        /// <summary>
        /// The trailing slash matters: relative routes resolve under mobile_v2/api/, while without
        /// it the last segment would be dropped.
        /// </summary>
        public static readonly Uri Env = new Uri("https://mobile.example/mobile_v2/api/");
    }
}
