/*
 * Drives an ATM search screen with a list tab and a map tab, turning device location, typed
 * addresses, map panning and a deposit-only filter into requests to the ATM service. Location
 * messages arrive through the messenger subscription made in Initialize, including the messages
 * that the LocationsQuery and DepositOnly setters publish themselves. Each message leads to
 * GetSearchQuery and DownloadLocations. The MapRegion setter skips the messenger and builds a
 * radius request directly when tracking is off. All downloads share one cancellation source, so a
 * newer request cancels an older one during its 500 ms delay or its fetch, and Dispose cancels
 * whatever is pending.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.ATMLocator;
using SelvaVan.Core.Services.Location;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.ATMLocator
{
    public class ATMLocatorViewModel : LoadableViewModel
    {
        /// <summary>
        /// The MapRegion setter divides the result of DistanceBetween by this number, so that
        /// result is read as meters and the request radius comes out in miles.
        /// </summary>
        const double MetersPerMile = 1609.344;
        /// <summary>
        /// This value is sent as ServiceType when DepositOnly is set, in both map-region and
        /// GetSearchQuery requests. Otherwise ServiceType is null.
        /// </summary>
        const string DepositOnlyServiceType = "DepositTaking";

        readonly IATMLocatorService _atmService;
        readonly ILocationService _locationService;
        readonly IMvxMessenger _messenger;
        readonly IToastService _toasts;

        /// <summary>
        /// Every DownloadLocations call cancels the current source and installs a new one, so only
        /// the latest call gets past its delay and writes Locations. Dispose cancels it as well.
        /// </summary>
        CancellationTokenSource _searchCancelTokenSource;

        /// <summary>
        /// Holds the subscription created in Initialize so that Dispose can unsubscribe it.
        /// </summary>
        MvxSubscriptionToken _locationToken;

        ObservableCollection<ATMRowViewModel> _locations;
        string _locationsQuery = string.Empty;

        bool _depositOnly;
        bool _trackingLocation = true;

        /// <summary>
        /// Index 0 is the list and index 1 is the map, which matches the TabPosition values that
        /// SendScreens reports.
        /// </summary>
        ObservableCollection<string> _titles = new ObservableCollection<string>
        {
            StringServices.LocalizedString("LocationList"),
            StringServices.LocalizedString("LocationMap"),
        };

        int _tabPosition;
        MvxCoordinates _coordinates;
        Region _mapRegion;

        public override string HelpKey
        {
            get
            {
                return "ATM Locator";
            }
        }

        public ATMLocatorViewModel(IATMLocatorService atmService,
                                   ILocationService locationService,
                                   IMvxMessenger messenger,
                                   IToastService toastService)
        {
            _atmService = atmService;
            _locationService = locationService;
            _messenger = messenger;
            _toasts = toastService;

            TrackingLocation = true;
            Title = StringServices.LocalizedString("ATMLocatorTitle");
        }

        public ICommand ToggleLocationCommand
        {
            get
            {
                // Each get creates a new command object.
                return new MvxAsyncCommand(ToggleLocation);
            }
        }

        public ICommand RowSelectedCommand
        {
            get
            {
                // The row's LocationInfo is passed to the detail screen.
                return new MvxAsyncCommand<ATMRowViewModel>(async row =>
                        await _navigationService.Navigate<ATMDetailViewModel, ATMDetailParameters>(new ATMDetailParameters(row.Location)));
            }
        }

        public ObservableCollection<ATMRowViewModel> Locations
        {
            get { return _locations; }
            set { SetProperty(ref _locations, value); }
        }

        public string LocationsQuery
        {
            get { return _locationsQuery; }
            // Blank text is only stored. Non-blank text turns tracking off through ToggleLocation,
            // which also stops the location service. It then publishes the current Coordinates,
            // and ReceiveLocationMessage picks that up. Because tracking is now off,
            // GetSearchQuery builds an address request from this text. Each keystroke publishes,
            // and the 500 ms delay in DownloadLocations folds quick typing into one fetch.
            set 
            {
                SetProperty(ref _locationsQuery, value);
                if(string.IsNullOrWhiteSpace(value))
                {
                    return;
                }

                // Searching for an address ends tracking of the user's own location.
                if(TrackingLocation)
                {
                    ToggleLocation();
                }

                var message = new LocationMessage(this, new MvxGeoLocation
                {
                    Coordinates = Coordinates,
                });
                _messenger.Publish(message);
            }
        }

        public bool DepositOnly
        {
            get { return _depositOnly; }
            // The message is published on every set, even when the value is unchanged, so the
            // search re-runs with the new ServiceType filter.
            set
            {
                SetProperty(ref _depositOnly, value);

                var message = new LocationMessage(this, new MvxGeoLocation
                {
                    Coordinates = Coordinates,
                });
                _messenger.Publish(message);

            }
        }

        public bool TrackingLocation
        {
            get { return _trackingLocation; }
            set
            {
                SetProperty(ref _trackingLocation, value);
            }
        }

        public ObservableCollection<string> Titles
        {
            get { return _titles; }
            set { SetProperty(ref _titles, value); }
        }

        public int TabPosition 
        {
            get { return _tabPosition; }
            // Every set sends a screen-name event, including a set to the same tab.
            set
            {
                SetProperty(ref _tabPosition, value);
                SendScreens(value);
            }
        }

        public MvxCoordinates Coordinates
        {
            get { return _coordinates; }
            set
            {
                SetProperty(ref _coordinates, value);
            }
        }

        public Region MapRegion
        {
            get { return _mapRegion; }
            // While tracking is on, the region is only stored. Otherwise the distance from the
            // center to the corner given by center plus deltas, in miles, becomes the radius. A
            // distance of 8046.72 gives 5, so Offset is 5. A distance of 804.672 gives 0.5, which
            // is below 1, so Offset is raised to 0.25. A distance of 160934.4 gives 100, which is
            // capped at 50.
            set
            {
                SetProperty(ref _mapRegion, value);

                // Only follow the map while the user's own location isn't being tracked.
                if(!TrackingLocation)
                {
                    var distance = _locationService.DistanceBetween(value.Center, new MvxCoordinates 
                    {
                        // The actual API query uses the latitude/longitude delta as a radius.
                        Latitude = value.LatitudeDelta + value.Center.Latitude,
                        Longitude = value.LongitudeDelta + value.Center.Longitude,
                    }) / MetersPerMile;

                    var query = new Models.API.ATMLocator.Request();
                    // The invariant culture keeps '.' as the decimal separator whatever the device
                    // locale is.
                    query.Latitude = value.Center.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    query.Longitude = value.Center.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    query.Offset = distance < 1 ? 0.25f : distance > 50 ? 50 : (float) distance;
                    query.ServiceType = DepositOnly ? DepositOnlyServiceType : null;

                    // The region's center is stored as Coordinates and a debounced search of the
                    // visible area starts with the radius query.
                    Coordinates = value.Center;
                    // Setting Coordinates only raises a property change and publishes no message,
                    // so this doesn't loop back through ReceiveLocationMessage. The setter doesn't
                    // await the download.
                    Extensions.TaskExtensions.RunConcurrent(DownloadLocations(query));
                }
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // This subscription must exist before the query and filter setters publish, or their
            // searches never run.
            _locationToken = _messenger.SubscribeOnMainThread<LocationMessage>(ReceiveLocationMessage);
            SendScreens(TabPosition);
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            TrackingLocation = true;
            // Tracking is switched back on and the service restarted, whatever the user toggled
            // earlier.
            _locationService.Start();
        }

        public override void Resume()
        {
            base.Resume();
            SendScreens(TabPosition);
        }

        public void EndLocationTracking()
        {
            _locationService.Stop();
        }

        public override void Dispose()
        {
            base.Dispose();
            // Cancelling makes a delayed or running download return without touching Locations
            // after disposal.
            _searchCancelTokenSource?.Cancel();
            EndLocationTracking();
            _messenger.Unsubscribe<LocationMessage>(_locationToken);
        }

        /// <summary>
        /// Position 0 reports the list screen and 1 reports the map screen. Any other value sends
        /// nothing.
        /// </summary>
        void SendScreens(int pos)
        {
            switch (pos)
            {
                case 0:
                    _analyticsService.SendScreenName("ATMLocatorList", "ATM Locator");
                    break;
                case 1:
                    _analyticsService.SendScreenName("ATMLocatorMap", "ATM Locator");
                    break;
            }
        }

        /// <summary>
        /// The work is synchronous and a completed task is returned, so this method can back
        /// MvxAsyncCommand and also be called from the LocationsQuery setter without awaiting.
        /// </summary>
        Task ToggleLocation()
        {
            TrackingLocation = !TrackingLocation;
            if(TrackingLocation)
            {
                _locationService.Start();
            }
            else
            {
                _locationService.Stop();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The message's coordinates are stored even when they are null. The search is skipped only
        /// when there are neither coordinates nor a query.
        /// </summary>
        void ReceiveLocationMessage(LocationMessage message)
        {
            var newLocation = message.Location;
            if (newLocation == null)
                return;

            Coordinates = message.Location.Coordinates;
            _ = Coordinates;
            if (Coordinates == null && string.IsNullOrWhiteSpace(LocationsQuery))
                return;

            Extensions.TaskExtensions.RunConcurrent(DownloadLocations(GetSearchQuery()));
        }

        /// <summary>
        /// Cancels any earlier download, waits 500 ms, posts the request, and then replaces
        /// Locations. It recenters Coordinates for text searches and shows a toast when nothing is
        /// found.
        /// </summary>
        async Task DownloadLocations(Models.API.ATMLocator.Request query)
        {
            _searchCancelTokenSource?.Cancel();
            _searchCancelTokenSource = new CancellationTokenSource();

            // Delay the actual fetch to buffer user input.
            var token = _searchCancelTokenSource.Token;
            try
            {
                // A cancelled delay throws, and the exception is caught here. The token check
                // below then ends the call.
                await Task.Delay(500, token);
            }
            catch (OperationCanceledException) { }

            // Stop canceling callers from continuing to fetch.
            if(token.IsCancellationRequested)
            {
                return;
            }

            // LocationsQuery is recorded even for map-region and coordinate searches.
            _analyticsService.SendEvent("ATMLocatorSearch", "ATM Locator Search", LocationsQuery);

            Result<Response> result = null;
            try
            {
                // Exceptions from the call are swallowed. result stays null and the method returns
                // at the check below.
                result = await Load
                    .Post(query)
                    .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                    .WithCancellationEnabled(token)
                    .Call(_atmService.Locations);
            }
            catch (Exception) { }

            // Stop canceling callers from continuing to fetch,
            // and if anything is successful, use it.
            if(token.IsCancellationRequested || result?.IsSuccess != true)
            {
                return;
            }

            // The collection is replaced as a whole instead of being edited in place.
            Locations = new ObservableCollection<ATMRowViewModel>
            (
                result.Value.Locations.Select(l => new ATMRowViewModel(l))
            );

            // If the user searched by address, center on the search results.
            if(
                !string.IsNullOrWhiteSpace(LocationsQuery)
             && result.Value.LocationCount > 0)
            {
                // Each location's Latitude and Longitude must be invariant-culture numbers, or
                // double.Parse throws here. The center is the middle of the bounding box:
                // latitudes 40.1, 40.5 and 40.3 sort so that the first is 40.1 and the last is
                // 40.5, giving 40.3.
                var latitudes = result.Value.Locations.Select(l => double.Parse(l.Latitude, System.Globalization.CultureInfo.InvariantCulture)).OrderBy(x => x);
                var longitudes = result.Value.Locations.Select(l => double.Parse(l.Longitude, System.Globalization.CultureInfo.InvariantCulture)).OrderBy(x => x);
                Coordinates = new MvxCoordinates
                {
                    // Smash together the min/max of latitude and longitude.
                    Latitude = (latitudes.First() + latitudes.Last()) / 2,
                    Longitude = (longitudes.First() + longitudes.Last()) / 2,
                };
            }

            if(Locations.Count == 0)
            {
                _toasts.ShowToast(StringServices.LocalizedString("NoLocationsFound"), 2);
            }
        }

        /// <summary>
        /// An address request is returned when tracking is off or there are no coordinates, and the
        /// query is non-blank. Otherwise a coordinate request with Offset 0 is returned. The only
        /// caller, ReceiveLocationMessage, returns early when both coordinates and query are
        /// missing, so Coordinates is non-null on the coordinate path.
        /// </summary>
        Models.API.ATMLocator.Request GetSearchQuery()
        {
            // If the user is ONLY looking for 'deposit-taking' ATM's,
            // add this to both search methods.
            var service = DepositOnly ? DepositOnlyServiceType : null;

            // If the user isn't tracking their location, _or_ the coordinates
            // are null, default to the user's query.
            if((!TrackingLocation || Coordinates == null) && !string.IsNullOrWhiteSpace(LocationsQuery))
            {
                return new Models.API.ATMLocator.Request
                {
                    Address = LocationsQuery.Trim(),
                    ServiceType = service,
                };
            }

            return new Models.API.ATMLocator.Request
            {
                Latitude = Coordinates.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture),
                Longitude = Coordinates.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture),
                ServiceType = service,
                Offset = 0f,
            };
        }

        /// <summary>
        /// A visible map area, given as a center point plus latitude and longitude spans. The
        /// MapRegion setter reads it to size the search radius.
        /// </summary>
        public struct Region
        {
            public readonly double LatitudeDelta;
            public readonly double LongitudeDelta;
            public readonly MvxCoordinates Center;

            public Region(MvxCoordinates center, double latitudeDelta, double longitudeDelta)
            {
                LatitudeDelta = latitudeDelta;
                LongitudeDelta = longitudeDelta;
                Center = center;
            }

            public override string ToString() => $"Center: {Center.Latitude}, {Center.Longitude} - Delta: {LatitudeDelta}, {LongitudeDelta}";

            public override bool Equals(object obj)
            {
                if(!(obj is Region))
                {
                    return false;
                }

                // Delegates to operator ==, so equality uses the 0.001 tolerance.
                return (Region) obj == this;
            }

            public override int GetHashCode()
            {
                // The four values are summed, scaled by 1000 and truncated. For example, deltas of
                // 0.5 and 0.5 with a center of 10, 20 give 31 × 1000 = 31000.
                return (int) ((LatitudeDelta + LongitudeDelta + Center.Latitude + Center.Longitude) * 1000);
            }

            /// <summary>
            /// Regions are equal when both deltas and both center coordinates each differ by less
            /// than 0.001. For example, center latitudes of 40.0004 and 40.0012 differ by 0.0008
            /// and still match.
            /// </summary>
            public static bool operator == (Region lhs, Region rhs)
            {
                return Math.Abs(lhs.LatitudeDelta - rhs.LatitudeDelta) < 0.001
                    && Math.Abs(lhs.LongitudeDelta - rhs.LongitudeDelta) < 0.001
                    && Math.Abs(lhs.Center.Latitude - rhs.Center.Latitude) < 0.001
                    && Math.Abs(lhs.Center.Longitude - rhs.Center.Longitude) < 0.001;
            }

            public static bool operator != (Region lhs, Region rhs)
            {
                return lhs == rhs == false;
            }
        }

        /// <summary>
        /// A list row that exposes the display fields of one LocationInfo. Location is kept so that
        /// RowSelectedCommand can pass it to the detail screen.
        /// </summary>
        public class ATMRowViewModel : RowViewModel
        {
            public readonly LocationInfo Location;

            public ATMRowViewModel(LocationInfo location) : base(true, false)
            {
                Location = location;
            }

            public string Name => Location.Name;

            public string Address => Location.AddressLine;

            public string Distance => Location.Distance;
        }
    }
}
