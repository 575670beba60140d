namespace SelvaVan.Core.Services.API.Constants
{
    using System;

    /// <summary>
    /// Single place holding the service root shared by the API clients.
    /// </summary>
    public static class URLs
    {
        /// <summary>
        /// Taken from the environment variable SELVAVAN_API_ROOT when it is set (e.g.
        /// http://127.0.0.1:5055/mobile_v2/api/), else the address below. The trailing slash
        /// matters: relative routes resolve under mobile_v2/api/, while without it the last segment
        /// would be dropped.
        /// </summary>
        public static readonly Uri Env = new Uri(Environment.GetEnvironmentVariable("SELVAVAN_API_ROOT") ?? "https://mobile.example/mobile_v2/api/");
    }
}
