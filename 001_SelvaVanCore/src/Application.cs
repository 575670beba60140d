/*
 * Sets up the app's dependency container at startup. It wraps the settings plugin, sets global
 * JSON defaults, builds two HttpClients, and registers Refit API clients, repositories and
 * services as singletons, then the start object. The login API uses a client whose nested handler
 * adds a SHA-512 signature header and a server-time header to non-empty POST bodies. Every other
 * API shares one client whose AuthenticatedHttpClientHandler is itself registered, so code that
 * resolves it gets the same instance that handles those requests. Most registrations are lazy and
 * build their object on first resolve; a few are built during Initialize.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Plugins;
using SelvaVan.Core.Services;
using ModernHttpClient;
using System.Security.Cryptography;
using System.Linq;
using SelvaVan.Core.Extensions;
using System.Text;
using SelvaVan.Core.Services.API.Constants;
using Refit;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.API.Transactions;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Services.API.Deposit;
using SelvaVan.Core.Services.API.ATMLocator;
using SelvaVan.Core.Services.API.Settings;
using SelvaVan.Core.Services.API.CardManagement;
using System.Globalization;
using Newtonsoft.Json;
using SelvaVan.Core.Converters;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using System.Collections.Generic;
using Cheesebaron.MvxPlugins.Settings;

namespace SelvaVan.Core
{
    public class Application : MvxApplication
    {
        public override void LoadPlugins(IMvxPluginManager pluginManager)
        {
            // The callback runs once ISettings is registered and re-registers it as the
            // AldevoSettings wrapper around the original, so later resolves get the wrapper. It is
            // hooked before base.LoadPlugins so it is already waiting when the plugins register
            // their services.
            Mvx.CallbackWhenRegistered<ISettings>(m =>
                Mvx.RegisterSingleton<ISettings>(AldevoSettings.Wrap(m)));
            
            base.LoadPlugins(pluginManager);
        }

        public override void Initialize()
        {
            // This is a factory, so each JsonConvert call that relies on defaults gets fresh
            // settings carrying StringConverter.
            JsonConvert.DefaultSettings =
                () =>
                {
                    var settings = new JsonSerializerSettings();
                    settings.Converters.Add(new StringConverter());
                    return settings;
                };

		    // One handler instance is both the pipeline of the shared client and a registered
		    // singleton. State set on the resolved handler therefore affects requests from every
		    // API below except login.
		    var authHeaderBuilder = new AuthenticatedHttpClientHandler();
            var httpClient = new HttpClient(authHeaderBuilder) {BaseAddress = URLs.Env};

            // This client has its own handler, a subclass of AuthenticatedHttpClientHandler that
            // is never registered, so state set on the registered handler does not reach it.
            var anonHttpClient = new HttpClient(new SignedRequestClientHandler()) { BaseAddress = URLs.Env };

            Mvx.RegisterSingleton(httpClient);
            Mvx.RegisterSingleton(authHeaderBuilder);
            // One serializer configuration is shared by every Refit client below.
            var refitSettings = new RefitSettings(new NewtonsoftJsonContentSerializer());

            // RestService.For runs only on first resolve, and that instance is kept for later
            // resolves. Login is the only API bound to the signing client.
            Mvx.LazyConstructAndRegisterSingleton<ILoginService>(() => RestService.For<ILoginService>(anonHttpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<IAccountService>(() => RestService.For<IAccountService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<ITransactionService>(
                () => RestService.For<ITransactionService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<IConfigurationService>(
                () => RestService.For<IConfigurationService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<ITransferService>(() => RestService.For<ITransferService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<IBillPayService>(() => RestService.For<IBillPayService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<ISecureMessagesService>(
                () => RestService.For<ISecureMessagesService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<IDepositService>(() => RestService.For<IDepositService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<IATMLocatorService>(
                () => RestService.For<IATMLocatorService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<ISettingsService>(() => RestService.For<ISettingsService>(httpClient, refitSettings));
            Mvx.LazyConstructAndRegisterSingleton<ICardManagementService>(
                () => RestService.For<ICardManagementService>(httpClient, refitSettings));

            //Other Services
            Mvx.RegisterSingleton(Mvx.IocConstruct<NetworkListenerService>());
            Mvx.LazyConstructAndRegisterSingleton<IAccountsRepository, AccountsRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IBillPayeeAccountsRepository, BillPayeeAccountsRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ITransferAccountsRepository, TransferAccountsRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ISettingsRepository, SettingsRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ICheckImageCache, CheckImageCache>();
            Mvx.LazyConstructAndRegisterSingleton<ISessionRepository, SessionRepository>();
            Mvx.LazyConstructAndRegisterSingleton<IConfigurationRepository, ConfigurationRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ISystemMaintenanceService, SystemMaintenanceService>();
            Mvx.LazyConstructAndRegisterSingleton<ICardManagementRepository, CardManagementRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ISecureMessagesRepository, SecureMessagesRepository>();
            Mvx.LazyConstructAndRegisterSingleton<ILogoutService, LogoutService>();
            Mvx.LazyConstructAndRegisterSingleton<IPendingPaymentsRepository, PendingPaymentsRepository>();
            Mvx.LazyConstructAndRegisterSingleton<Services.Location.ILocationService, Services.Location.LocationService>();
            // ConstructAndRegisterSingleton creates these three during Initialize instead of
            // waiting for the first resolve.
            Mvx.ConstructAndRegisterSingleton<ITaskCancellationController, TaskCancellationController>();
            Mvx.ConstructAndRegisterSingleton<ITimeoutService, TimeoutService>();
            Mvx.ConstructAndRegisterSingleton<IInvalidateCacheService, InvalidateCacheService>();
            Mvx.LazyConstructAndRegisterSingleton<Services.Core.ITransferHistoryRepository, Services.Core.TransferHistoryRepository>();
            Mvx.LazyConstructAndRegisterSingleton<Services.Core.IBillPayHistoryV2Repository, Services.Core.BillPayHistoryV2Repository>();
            // One container is registered under both interfaces, so the registry and the provider
            // resolve to the same object.
            var deepLinkContainer = Mvx.IocConstruct<DeepLinkContainer>();
            Mvx.RegisterSingleton<IDeepLinkRegistry<AccountLink>>(deepLinkContainer);
            Mvx.RegisterSingleton<IDeepLinkProvider<AccountLink>>(deepLinkContainer);
            // This is constructed eagerly, after the timeout and other services above are
            // registered.
            Mvx.RegisterSingleton(Mvx.IocConstruct<TimeoutListenerService>());

            RegisterAppStart(new AppStart());
        }

        /// <summary>
        /// For POST requests with a body, this handler adds a signature header and a timestamp
        /// header, then passes the request on to the base handler.
        /// </summary>
        sealed class SignedRequestClientHandler : AuthenticatedHttpClientHandler
        {
            private delegate string SignatureAlgorithm(byte[] content, DateTimeOffset timestamp, byte[] salt);

            private readonly IReadOnlyList<SignatureAlgorithm> _algorithms;

            public SignedRequestClientHandler()
            {
                // The list has a single entry. It hashes the timestamp text plus the Julian day of
                // year, joins that 64-byte hash with the 64-byte hash of the body and the salt
                // bytes, and hashes the result again. The output is 128 lowercase hex characters.
                _algorithms = new List<SignatureAlgorithm>
                {
                    (content, timestamp, salt) =>
                        ToHex(Hash(Hash(string.Format("{0:yyyy-MM-dd HH:mm:ss}{1}", timestamp, new JulianCalendar().GetDayOfYear(timestamp.DateTime))).Concat(Hash(content)).Concat(salt))),
                };
            }

            /// <summary>
            /// These parts are joined in order with no separator and UTF-8 encoded in
            /// ComputeSignature to form the salt.
            /// </summary>
            static readonly IList<string> saltParts =
                new[] {"5", "Y", "v5", "v", "nU"};

            static byte[] Hash(IEnumerable<byte> data)
            {
                // A new SHA512 instance is created for each call and disposed afterwards. The
                // input enumerable is copied into an array first.
                using (var digest = SHA512.Create())
                    return digest.ComputeHash(data.ToArray());
            }

            static byte[] Hash(string value) => Hash(Encoding.UTF8.GetBytes(value));
            static string ToHex(IEnumerable<byte> bytes)
            {
                var builder = new StringBuilder();
                // Each byte becomes two lowercase hex digits, so a 64-byte hash yields 128
                // characters.
                foreach (var value in bytes)
                    builder.AppendFormat("{0:x2}", value);
                return builder.ToString();
            }
            
            string ComputeSignature(byte[] content)
            {
                var salt = Encoding.UTF8.GetBytes(string.Join("", saltParts));
                // The signature uses server time from the extension, not the device clock value
                // directly.
                var serverTime = DateTimeExtensions.ToServerTime(DateTimeOffset.Now);
                var calendar = new JulianCalendar();
                // The week number only chooses which algorithm to use.
                var week =
                    calendar.GetWeekOfYear(
                        serverTime.DateTime, CalendarWeekRule.FirstDay, DayOfWeek.Thursday);
                // With one entry, week % 1 is 0 for every week; for example, week 23 picks index
                // 0.
                return _algorithms[week % _algorithms.Count](content, serverTime, salt);
            }

            protected override async Task<HttpResponseMessage> SendAsync(
                HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
            {
                // Only POST requests are signed; every other method goes straight to the base
                // handler.
                if (request.Method == HttpMethod.Post)
                {
                    // Add signature headers
                    var content = await request.Content.ReadAsByteArrayAsync();
                    // A null or empty body gets no signature or timestamp header.
                    if (content != null && content.Length > 0)
                    {
                        var signature = ComputeSignature(content);
                        // The header time uses the same pattern that the algorithm formats into
                        // its hash, but it is read from the clock separately.
                        var timestamp = DateTimeExtensions.ToServerTime(DateTimeOffset.Now).ToString("yyyy-MM-dd HH:mm:ss");
                        request.Headers.Add("yyst_d", signature);
                        request.Headers.Add("yyst_c", timestamp);
                    };
                }

                // The base handler still runs, so this client also keeps whatever
                // AuthenticatedHttpClientHandler does to the request.
                var response = await base.SendAsync(request, cancellationToken);
                return response;
            }
        }
    }
}
