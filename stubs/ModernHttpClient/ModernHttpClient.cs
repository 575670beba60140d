// Stand-in for ModernHttpClient (the native HTTP stack handler). It does the work in plain .NET:
// requests go through .NET's HttpClientHandler; Timeout cancels a request that runs longer.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace ModernHttpClient
{
    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler() : this(false, false, null) { }
        public NativeMessageHandler(bool throwOnCaptiveNetwork, bool customSSLVerification, NativeCookieHandler cookieHandler = null)
        {
            ThrowOnCaptiveNetwork = throwOnCaptiveNetwork;
            CustomSSLVerification = customSSLVerification;
            CookieHandler = cookieHandler;
            if (cookieHandler != null)
                CookieContainer = cookieHandler.Container;
        }
        public bool ThrowOnCaptiveNetwork { get; }
        /// <summary>Kept as given; certificates are checked by .NET's default validation.</summary>
        public bool CustomSSLVerification { get; }
        public NativeCookieHandler CookieHandler { get; }
        /// <summary>When set, a request still running after this long is cancelled.</summary>
        public TimeSpan? Timeout { get; set; }
        /// <summary>When true, every request asks not to be served from a cache.</summary>
        public bool DisableCaching { get; set; }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (DisableCaching && request.Headers.CacheControl == null)
                request.Headers.CacheControl = new CacheControlHeaderValue { NoCache = true, NoStore = true };
            var timeout = Timeout;
            if (timeout == null || timeout.Value <= TimeSpan.Zero)
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            using (var linked = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            {
                linked.CancelAfter(timeout.Value);
                try
                {
                    return await base.SendAsync(request, linked.Token).ConfigureAwait(false);
                }
                catch (OperationCanceledException e) when (!cancellationToken.IsCancellationRequested)
                {
                    throw new TaskCanceledException("The request timed out after " + timeout.Value + ".", new TimeoutException(e.Message, e));
                }
            }
        }
    }

    /// <summary>Holds cookies for a NativeMessageHandler.</summary>
    public class NativeCookieHandler
    {
        public NativeCookieHandler() { Container = new CookieContainer(); }
        public CookieContainer Container { get; }
        public void SetCookies(IEnumerable<Cookie> cookies)
        {
            foreach (var cookie in cookies)
                Container.Add(cookie);
        }
        public List<Cookie> Cookies
        {
            get
            {
                var all = new List<Cookie>();
                foreach (Cookie cookie in Container.GetAllCookies())
                    all.Add(cookie);
                return all;
            }
        }
    }
}
