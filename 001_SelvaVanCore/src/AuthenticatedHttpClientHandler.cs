/*
 * Wraps every outgoing HTTP request so it carries the stored bearer token, device id, app version,
 * build and source headers, and labels any body as JSON, before a native handler with a
 * five-second timeout sends it. Both services are resolved from the MvvmCross container on each
 * send, so they must be registered before the first request. CharlesProxy sends only requests for
 * the URLs.Env.Host host through a proxy address read from an environment variable.
 */
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Constants;
using ModernHttpClient;
using MvvmCross.Platform;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace SelvaVan.Core
{
    public class AuthenticatedHttpClientHandler : DelegatingHandler
    {
        /// <summary>
        /// The inner native handler is built here and cast back to set its timeout, which caps
        /// every request sent through this handler at five seconds.
        /// </summary>
        public AuthenticatedHttpClientHandler() : base(new NativeMessageHandler(false, true, null))
        {
            ((NativeMessageHandler)InnerHandler).Timeout = TimeSpan.FromSeconds(5);
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var secureStorageService = Mvx.Resolve<ISecureStorageService>();
            var platformInfo = Mvx.Resolve<IPlatformInfoService>();

            var token = await secureStorageService.Get(AldevoStorageKeys.BearerToken).ConfigureAwait(false);
            // The stored token goes in as the whole Authorization value, so it must already carry
            // any scheme prefix the backend expects. Before the first sign-in there is no token (null
            // or empty), which the validating Add refuses, so the value is added unchecked.
            request.Headers.TryAddWithoutValidation("Authorization", token);

            var deviceId = await secureStorageService.Get(AldevoStorageKeys.DeviceId).ConfigureAwait(false);
            // Unlike the Authorization line, these headers use the validating Add, so a value that
            // is not a valid header value throws before anything is sent.
            request.Headers.Add("e-AMServer-Device-Id", deviceId);

            var appBuildVersion = platformInfo.Version;
            request.Headers.Add("e-AMServer-App-Version", appBuildVersion);

			var remoteDepositVersion = platformInfo.RemoteDepositVersion;
            request.Headers.Add("e-AMServer-App-Build-Version", remoteDepositVersion);

            var platformName = platformInfo.Source;
            request.Headers.Add("e-AMServer-App-Source", platformName);

            if (request.Content != null)
            {
                // Any content type the caller set is replaced, so every body is labelled JSON
                // whatever its actual format.
                request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            // The body is read to a string and the same response is handed back; a faulted send
            // surfaces its original error.
            var response = await base
                .SendAsync(request, cancellationToken)
                .ConfigureAwait(false);
            await response.Content.ReadAsStringAsync().ConfigureAwait(false);

            return response;
        }
    }

    public class CharlesProxy : IWebProxy
    {
        ICredentials credentialCache;
        public ICredentials Credentials
        {
            get
            {
                if (credentialCache == null)
                {
                    credentialCache = new WebCredentials();
                }

                return credentialCache;
            }
            set { credentialCache = value; }
        }

        class WebCredentials : ICredentials
        {
            public NetworkCredential GetCredential(Uri destination, string cred)
            {
                return null;
            }
        }

        public Uri GetProxy(Uri destination)
        {
            // Only requests to the configured environment host can be proxied; any other host gets
            // null here and is reported bypassed below.
            var isUnitTest = destination.Host == URLs.Env.Host;

            if (!isUnitTest)
                return null;

            // When the Charles variable is unset no proxy is used; a set value must parse as an
            // absolute URI or the Uri constructor throws.
            var proxy = Environment.GetEnvironmentVariable("Charles");
            return proxy == null ? null : new Uri(proxy);
        }

        public bool IsBypassed(Uri destination)
        {
            return destination.Host != URLs.Env.Host;
        }
    }
}
