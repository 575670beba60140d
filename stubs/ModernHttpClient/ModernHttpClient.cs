// Stand-in for ModernHttpClient (the native HTTP stack handler). It does the work in plain .NET:
// requests go through .NET's HttpClientHandler; Timeout cancels a request that runs longer; RebuildClient configures
// the OkHttp client (stubs/Android/OkHttp3) whose certificate pinner then checks every server certificate chain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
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
            ServerCertificateCustomValidationCallback = (request, certificate, chain, errors) => errors == SslPolicyErrors.None && Pinned(request.RequestUri.Host, chain);
        }
        Square.OkHttp3.OkHttpClient _client = new Square.OkHttp3.OkHttpClient();

        /// <summary>Builds the OkHttp client anew from a builder the caller configures (its CertificatePinner is checked from then on).</summary>
        public void RebuildClient(Action<Square.OkHttp3.OkHttpClient.Builder> configure)
        {
            var builder = new Square.OkHttp3.OkHttpClient.Builder();
            configure?.Invoke(builder);
            _client = builder.Build();
        }

        bool Pinned(string host, System.Security.Cryptography.X509Certificates.X509Chain chain)
        {
            try
            {
                _client.CertificatePinner.Check(host, chain.ChainElements.Select(e => e.Certificate).ToList());
                return true;
            }
            catch (Javax.Net.Ssl.SSLPeerUnverifiedException)
            {
                return false;
            }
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
