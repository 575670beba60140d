/*
 * Configures the MvvmCross Android startup for the app. The framework calls these overrides while
 * it starts, and they create the core application, the view presenter and the lifetime monitor,
 * add custom binding targets and view lookups, and register platform services in the Mvx
 * container. Several objects are registered as singletons so that later Mvx.Resolve calls get the
 * same instance. Work that depends on a type another component registers is deferred through
 * CallbackWhenRegistered, including the location watcher swap, certificate pinning on the HTTP
 * handler and the filling of value combiners.
 */
using System.Collections.Generic;
using Android.Content;
using System.Reflection;
using Android.Gms.Maps;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using Android.Gms.Common;
using SelvaVan.Core;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Bindings;
using SelvaVan.Droid.Services;
using SelvaVan.Droid.Services.Core;
using SelvaVan.Droid.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.IoC;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Combiners;
using MvvmCross.Core.Views;
using Square.OkHttp3;
using SelvaVan.Droid.Services.Platform;
using ModernHttpClient;
using System;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Models.API.Account;
using System.Linq;
using SelvaVan.Core.Services.Location;
using static SelvaVan.Core.Services.Location.LocationService;

namespace SelvaVan.Droid
{
    public class Setup : MvxAppCompatSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
        }

        protected override IMvxApplication CreateApp() => new global::SelvaVan.Core.Application();

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // The presenter is built over the view assemblies and registered as a singleton, so
            // code that resolves IMvxAndroidViewPresenter gets the same instance the framework
            // uses.
            var presenter = new AldevoPresenter(AndroidViewAssemblies);
            Mvx.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            return presenter;
        }

        protected override IMvxTrace CreateDebugTrace() => new MvvmCross.Droid.Platform.MvxDebugTrace();

        protected override IEnumerable<Assembly> GetViewAssemblies()
        {
            // Adds the assembly that holds MapView to the default view assemblies, so its view
            // types are searched along with the defaults.
            var views = new List<Assembly>(base.GetViewAssemblies())
            {
                typeof(MapView).Assembly
            };

            return views;
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Base factories are registered first, and the custom names below are added on top of
            // them.
            base.FillTargetFactories(registry);

            // Each entry maps a view type plus a binding name to a factory, so for example a "PIN"
            // binding on a PinEntryView creates a PinEntryViewBinding. ImageView has three entries
            // that differ only by name.
            registry.RegisterCustomBindingFactory<Android.Widget.TextView>("All", arg => new UserCommandBinding(arg));
            registry.RegisterCustomBindingFactory<PinEntryView>("PIN", arg => new PinEntryViewBinding(arg));
            registry.RegisterCustomBindingFactory<Android.Widget.ImageView>("ImageName", arg => new ImageViewNameBinding(arg));
            registry.RegisterCustomBindingFactory<Android.Widget.ImageView>("StringBitmap", arg => new ImageViewStringBitmapBinding(arg));
            registry.RegisterCustomBindingFactory<Android.Widget.ImageView>("CheckImage", arg => new CheckImageStringBinding(arg));
            registry.RegisterCustomBindingFactory<Android.Views.View>("TransitionName", arg => new TransitionNameBinding(arg));
            registry.RegisterCustomBindingFactory<CheckScanPreview>("CornersWithinGuides", arg => new CheckScanCornersBinding(arg));
        }

        protected override MvxAndroidLifetimeMonitor CreateLifetimeMonitor()
        {
            // One instance serves as the framework's lifetime monitor and is also registered as
            // IActivityResume, so both see the same activity events.
            var lifetimeMonitor = new AldevoLifetimeMonitor();
            Mvx.RegisterSingleton<IActivityResume>(lifetimeMonitor);
            return lifetimeMonitor;
        }

        protected override void InitializeViewLookup()
        {
            var container = Mvx.Resolve<IMvxViewsContainer>();
            // Fills the view container from the shared lookup instance, which pairs views with
            // their view models.
            container.AddAll(AldevoViewLookup.Instance);

            var registry = Mvx.Resolve<IMvxViewModelByNameRegistry>();
            // Each closed generic AccountDetailViewModel is added separately, one per account info
            // type, so lookup by name can find each variant.
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<ShareInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<LoanInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<CreditLoanInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<CreditCardInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<InvestmentInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<MortgageInfo>>();
            registry.Add<SelvaVan.Core.ViewModels.Dashboard.Accounts.AccountDetailViewModel<LoadingAccountInfo>>();
        }

        protected override void InitializePlatformServices()
        {
            System.Type encryptorType;

            // Registered before the base call so the check runs once a location watcher is
            // registered. If Google Play services does not report Success, the registration is
            // replaced with a factory for the compat watcher.
            Mvx.CallbackWhenRegistered<MvvmCross.Plugins.Location.IMvxLocationWatcher>(watcher =>
            {
                if (GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context) != ConnectionResult.Success)
                {
                    //replace the touch location watcher with the compat watcher because we aren't able to load maps
                    //in some places. This lets us to proceed with limited location support in those locations
                    Mvx.RegisterSingleton<MvvmCross.Plugins.Location.IMvxLocationWatcher>(() => new MvxCompatLocationWatcher());
                }
            });
            base.InitializePlatformServices();
            // ConstructAndRegisterSingleton builds the instance now, while the Lazy variants build
            // it on the first resolve.
            Mvx.ConstructAndRegisterSingleton<ICryptoStore, CryptoStore>();
            Mvx.ConstructAndRegisterSingleton<IPBKDF2Encryptor, PBKDF2Encryptor>();
            Mvx.LazyConstructAndRegisterSingleton<IFingerprintResultProvider, FingerprintResultProvider>();
            Mvx.LazyConstructAndRegisterSingleton<IRequestPermissionProvider, RequestPermissionProvider>();
            Mvx.LazyConstructAndRegisterSingleton<IDashboardFragmentProvider, DashboardFragmentProvider>();
            Mvx.LazyConstructAndRegisterSingleton<IDeferredFragmentRequestProvider, DeferredFragmentRequestProvider>();
            Mvx.LazyConstructAndRegisterSingleton<ICameraPermissionService, CameraPermissionService>();
            Mvx.LazyConstructAndRegisterSingleton<IScreenListener, ScreenListener>();

            // A single registration that forwards analytics to two services through the
            // multiplexing wrapper.
            Mvx.RegisterSingleton<IAnalyticsService>(new MultiplexingAnalyticsService(new AnalyticsService(), new FirebaseAnalyticsService()));

            // API 23 (M) or later selects MarshmallowEncryptor, and anything lower selects
            // JellyBeanEncryptor.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                encryptorType = typeof(MarshmallowEncryptor);
            }
            else
            {
                encryptorType = typeof(JellyBeanEncryptor);
            }

            // The chosen type is built on first resolve through IocConstruct, so its constructor
            // dependencies come from the container.
            Mvx.LazyConstructAndRegisterSingleton<IAndroidEncryptor>(() => (IAndroidEncryptor)Mvx.IocConstruct(encryptorType));
            Mvx.ConstructAndRegisterSingleton<IBalloonService, BalloonService>();
            Mvx.ConstructAndRegisterSingleton<IFingerprintService, FingerprintService>();
            Mvx.ConstructAndRegisterSingleton<IPlatformInfoService, PlatformInfoService>();
            Mvx.ConstructAndRegisterSingleton<ILocationPermissionService, LocationPermissionService>();
            Mvx.ConstructAndRegisterSingleton<ISecureStorageService, SecureStorageService>();
            Mvx.ConstructAndRegisterSingleton<IAlertService, AlertService>();
            Mvx.ConstructAndRegisterSingleton<IExternalLinkService, ExternalLinkService>();
            Mvx.ConstructAndRegisterSingleton<IBackgroundService, BackgroundService>();
            Mvx.ConstructAndRegisterSingleton<INetworkService, NetworkService>();
            Mvx.LazyConstructAndRegisterSingleton<global::SelvaVan.Core.Services.Platform.IToastService, ToastService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppUpdateService, AppUpdateService>();
            Mvx.LazyConstructAndRegisterSingleton<IHtmlTextCache, HtmlTextCache>();
            Mvx.LazyConstructAndRegisterSingleton<IPlatformLocationsHelperService, PlatformLocationsHelperService>();

            Mvx.ConstructAndRegisterSingleton<IStringsService, StringsService>();

            // When AuthenticatedHttpClientHandler is registered, its inner handler is cast to
            // NativeMessageHandler and its client is rebuilt with pinning. A different inner
            // handler type makes the cast throw.
            Mvx.CallbackWhenRegistered<AuthenticatedHttpClientHandler>((handler) =>
            {
                ((NativeMessageHandler)handler.InnerHandler).RebuildClient(builder =>
                {
                    // Pins are added per host. Where a host appears twice it has two pins, and
                    // OkHttp accepts the connection if any pin for that host matches the presented
                    // chain.
                    var certificatePinner = new CertificatePinner.Builder()
                    .Add("gatewayuatb.service.example", "sha1/3BzCjuZiTkSrgf9UOW9S2TfeyvQ=")
                    .Add("gatewayuatg.service.example", "sha1/mUwzFBbsxJq8n2Ernx5DsZUnQJo=")
                    .Add("gatewayuatg.service.example", "sha1/Ej92Bdt9Zf8y/robUveNoxnNoDU=")
                    .Add("gatewayuatb.service.example", "sha1/bJk7Va3L5YTobHNnsaHipzkI2qs=")
                    .Add("gatewaygde.service.example", "sha1/UL03nimfprJhq2Fppoj1AQf5W4w=")
                    .Add("gateway.service.example", "sha1/qlXJGmYe5cGB4wutCC7ciP+gS6E=")
                    .Add("gateway.service.example", "sha1/9JJJ4SBiYSiGAQK56CtqDR+pzWY=").Build();
                    builder.CertificatePinner(certificatePinner);
                });
            });
        }

        protected override void RegisterBindingBuilderCallbacks()
        {
            base.RegisterBindingBuilderCallbacks();

            // Value combiners are filled only once the combiner registry exists in the container.
            Mvx.CallbackWhenRegistered<IMvxValueCombinerRegistry>(FillValueCombiners);
        }

        private void FillValueCombiners(IMvxValueCombinerRegistry registry)
        {
            // The registry is filled by scanning ValueConverterAssemblies for combiner types.
            registry.Fill(ValueConverterAssemblies);
        }

        /// <summary>
        /// Adds this assembly to the base view model assemblies through LINQ Append.
        /// </summary>
        protected override IEnumerable<Assembly> GetViewModelAssemblies() => base.GetViewModelAssemblies().Append(GetType().Assembly);
    }
}
