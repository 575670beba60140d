/*
 * Shows a set of locations both as map pins and as a list, with tabs to switch between the two.
 * The binding converts ViewModel.Locations through MapMarkersValueConverter into MapMarkers. The
 * MapMarkers setter rebuilds every pin, maps each marker id to its LocationInfo for the info
 * window and click handler, and fits the camera around the pins. A transparent overlay records
 * touches in _userMapInteraction. While that flag is set, camera changes send the visible region
 * to ViewModel.MapRegion, and a rebuild leaves the camera alone. The flag is cleared when tracking
 * starts, when the query changes, when an info window is built, and after each rebuild.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.Location;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Utilities;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SelvaVan.Droid.Activities.ATMLocator
{
	[Activity(
		Theme = "@style/TransparentStatusBar",
		Name = "selvavan.droid.activities.atmlocator.ATMLocatorActivity",
		ScreenOrientation = ScreenOrientation.Behind,
		WindowSoftInputMode = SoftInput.AdjustNothing
	)]
	public class ATMLocatorActivity : MapActivity<ATMLocatorViewModel>, GoogleMap.IInfoWindowAdapter, GoogleMap.IOnInfoWindowClickListener
	{
		TabLayout _tabs;
		View _infoWindow;
		RecyclerView _recycler;
		ImageView _cancelSearchButton;
		View _mapOverlay;
		/// <summary>
		/// Markers currently on the map; all of them are removed when a new set of options arrives.
		/// </summary>
		IList<Marker> _mapMarkers = new List<Marker>();
		/// <summary>
		/// Last options from the binding, kept while GoogleMap is null and applied again by
		/// OnMapLoaded.
		/// </summary>
		IList<MarkerOptions> _mapMarkerOptions;
		/// <summary>
		/// Set when the overlay is touched. It decides whether camera changes reach the view model
		/// and whether a rebuild refits the camera.
		/// </summary>
		bool _userMapInteraction;
		/// <summary>
		/// Keyed by Marker.Id and refilled on every rebuild; read by GetInfoContents and
		/// OnInfoWindowClick.
		/// </summary>
		IDictionary<string, LocationInfo> _markerInfoLookup = new Dictionary<string, LocationInfo>();

		protected override int LayoutResource => Resource.Layout.pageAtmLocator;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.BindToolbarTitle();

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			this.SetWindowBackgroundDrawable(Resource.Drawable.MainBackground);

			_tabs = FindViewById<TabLayout>(Resource.Id.tabs);
			_recycler = FindViewById<RecyclerView>(Resource.Id.recyclerView);
			_cancelSearchButton = FindViewById<ImageView>(Resource.Id.imageView_ClearBtn);
			_mapOverlay = FindViewById(Resource.Id.MapOverlay);

			// Inflated once with no parent and reused for every marker's info window, which is why
			// GetInfoContents hides leftover rows.
			_infoWindow = LayoutInflater.Inflate(Resource.Layout.view_map_infowindow, null);

			// Tab order follows ViewModel.Titles; OnTabSelected treats position 0 as the map view.
			foreach (var title in ViewModel.Titles)
				_tabs.AddTab(_tabs.NewTab().SetText(title));

			_tabs.TabSelected += OnTabSelected;
			_cancelSearchButton.Click += OnCancelSearch;

			var set = this.CreateBindingSet<ATMLocatorActivity, ATMLocatorViewModel>();
			var mapMarker = ContextCompat.GetDrawable(this, Resource.Drawable.ico_map_pin).ToBitmap();
			set.Bind(this).For(v => v.MapMarkers).To(vm => vm.Locations).WithConversion(new MapMarkersValueConverter(mapMarker));
			set.Apply();

			_recycler.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.ico_divider_vertical, false, true));

			// Touches on the overlay are what mark the camera as user-driven.
			_mapOverlay.Touch += OnMapOverlayTouched;

			ViewModel.PropertyChanged += OnPropertyChanged;
		}

		public IList<MarkerOptions> MapMarkers
		{
			get
			{
				return _mapMarkerOptions;
			}
			set
			{
				_mapMarkerOptions = value;

				// The options are already stored, so OnMapLoaded can still apply them once the map
				// exists.
				if (value is null || GoogleMap is null)
				{
					return;
				}

				// fresh set of markers, clear out anything old
				foreach (var m in _mapMarkers)
				{
					m.Remove();
				}
				_mapMarkers.Clear();
				_markerInfoLookup.Clear();

				// create new markers
				for (int i = 0; i < value.Count; i++)
				{
					var opts = value[i];
					var marker = GoogleMap.AddMarker(opts);
					// Relies on index i of value matching index i of ViewModel.Locations, which
					// holds because the converter maps Locations one to one and in order.
					_markerInfoLookup[marker.Id] = ViewModel.Locations[i].Location;
					_mapMarkers.Add(marker);
				}

				// Starts as a single-point box for the first pin and grows to include each further
				// pin; pins at (1,1) and (3,5) give southwest (1,1) and northeast (3,5).
				LatLngBounds bounds = null;
				foreach (var m in _mapMarkers)
				{
					if (bounds is null)
					{
						bounds = new LatLngBounds(m.Position, m.Position);
					}
					else
					{
						bounds = bounds.Including(m.Position);
					}
				}

				// No pins means there is nothing to fit the camera to.
				if (bounds is null)
				{
					return;
				}

				// resize map to markers
				if (!_userMapInteraction)
				{
					// Fits every pin on screen, leaving 24 pixels of padding at the map edges.
					var update = CameraUpdateFactory.NewLatLngBounds(bounds, 24);
					GoogleMap.AnimateCamera(update);
				}
				// Reset here so the next rebuild refits the camera unless the overlay is touched
				// again first.
				_userMapInteraction = false;
			}
		}

		protected override void OnDestroy()
		{
			_tabs.TabSelected -= OnTabSelected;
			_cancelSearchButton.Click -= OnCancelSearch;

			ViewModel.EndLocationTracking();
			ViewModel.PropertyChanged -= OnPropertyChanged;

			// CameraChange is only subscribed in OnMapLoaded, so this is skipped if the map never
			// loaded.
			if (GoogleMap != null)
				GoogleMap.CameraChange -= OnCameraChanged;

			_mapOverlay.Touch -= OnMapOverlayTouched;
			base.OnDestroy();
		}

		public override void OnMapLoaded()
		{
			// This activity supplies the info window contents and handles clicks on them, both
			// through _markerInfoLookup.
			GoogleMap.CameraChange += OnCameraChanged;
			GoogleMap.SetInfoWindowAdapter(this);
			GoogleMap.SetOnInfoWindowClickListener(this);

			// The my-location layer is only turned on with granted permission, and its built-in
			// button is hidden.
			if (Mvx.Resolve<ILocationPermissionService>().LocationPermission == MvvmCross.Plugins.Location.MvxLocationPermission.Granted)
			{
				GoogleMap.MyLocationEnabled = true;
				GoogleMap.UiSettings.MyLocationButtonEnabled = false;
			}

			// Assigning the stored options runs the setter again, now that GoogleMap is available.
			MapMarkers = _mapMarkerOptions;
		}

		private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			// Starting tracking or changing the query hands camera control back, so the next
			// rebuild fits the pins again.
			if ((args.PropertyName == nameof(ViewModel.TrackingLocation) && ViewModel.TrackingLocation) ||
				args.PropertyName == nameof(ViewModel.LocationsQuery))
			{
				_userMapInteraction = false;
			}
		}

		private void OnCameraChanged(object sender,
			GoogleMap.CameraChangeEventArgs args)
		{
			// only update the map when the user has been interacting,
			// otherwise the position is already set by something else (eg via marker list selection)
			if (!_userMapInteraction)
				return;

			// The region is sent as the centre plus the distance from the centre to the northeast
			// corner; a centre latitude of 10 with a northeast latitude of 10.5 gives a
			// latitudeDelta of 0.5.
			var visibleRegion = GoogleMap.Projection.VisibleRegion;
			var bounds = visibleRegion.LatLngBounds;

			var latLong = new MvvmCross.Plugins.Location.MvxCoordinates
			{
				Latitude = bounds.Center.Latitude,
				Longitude = bounds.Center.Longitude
			};

			var latitudeDelta = Math.Abs(latLong.Latitude - bounds.Northeast.Latitude);
			var longitudeDelta = Math.Abs(latLong.Longitude - bounds.Northeast.Longitude);

			ViewModel.MapRegion = new ATMLocatorViewModel.Region(latLong, latitudeDelta, longitudeDelta);
		}

		private void OnMapOverlayTouched(object sender, Android.Views.View.TouchEventArgs args)
		{
			// Leaving the event unhandled lets the touch reach the map underneath, so panning
			// still works.
			args.Handled = false;
			_userMapInteraction = true;
			// Touching the map also stops location tracking.
			ViewModel.TrackingLocation = false;
		}

		private void OnTabSelected(object sender, TabLayout.TabSelectedEventArgs args)
		{
			// Position 0 shows the map and hides the list; any other tab shows the list instead.
			var listMode = args.Tab.Position == 0;
			if (listMode)
			{
				MapView.Visibility = ViewStates.Visible;
				_recycler.Visibility = ViewStates.Gone;
			}
			else
			{
				MapView.Visibility = ViewStates.Gone;
				_recycler.Visibility = ViewStates.Visible;
			}

			ViewModel.TabPosition = args.Tab.Position;
		}

		private void OnCancelSearch(object sender, EventArgs args)
		{
			// Clearing the query also clears _userMapInteraction through OnPropertyChanged, if the
			// view model raises that change.
			ViewModel.LocationsQuery = "";
		}

		public View GetInfoContents(Marker marker)
		{
			var nameLabel = _infoWindow.FindViewById<TextView>(Resource.Id.label_branch_name);
			var addressLabel = _infoWindow.FindViewById<TextView>(Resource.Id.label_address);
			var distanceLabel = _infoWindow.FindViewById<TextView>(Resource.Id.label_distance_raw);
			// The lookup throws for any marker that was not added by the latest rebuild.
			var locationInfo = _markerInfoLookup[marker.Id];

			nameLabel.Text = locationInfo.Name;
			addressLabel.Text = locationInfo.AddressLine;
			distanceLabel.Text = locationInfo.Distance;

			var services = locationInfo.Services;

			var servicesContainer = (LinearLayout)_infoWindow.FindViewById(Resource.Id.container_services);

			// Grows the shared view to have enough service rows, then fills them; rows are never
			// removed.
			while (servicesContainer.ChildCount < services.Count)
			{
				servicesContainer.AddView(CreateServiceInfoView());
			}
			for (int i = 0; i < services.Count; i++)
			{
				var service = services[i];
				var view = servicesContainer.GetChildAt(i) as TextView;
				view.Text = service;
				view.Visibility = ViewStates.Visible;
			}
			// Hides rows left over from an earlier marker; going from 4 services to 2 hides rows 2
			// and 3.
			for (int i = services.Count; i < servicesContainer.ChildCount; i++)
			{
				servicesContainer.GetChildAt(i).Visibility = ViewStates.Gone;
			}

			// After this, camera changes are not sent to MapRegion until the overlay is touched
			// again.
			_userMapInteraction = false;

			return _infoWindow;
		}

		TextView CreateServiceInfoView()
		{
			var view = new FontTextView(this);

			view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			var icon = ContextCompat.GetDrawable(this, Resource.Drawable.check).Mutate();
			DrawableCompat.SetTint(icon, ContextCompat.GetColor(this, Resource.Color.charcoalGrey));

			view.SetCompoundDrawablesWithIntrinsicBounds(icon, null, null, null);
			view.CompoundDrawablePadding = ViewUtilities.DpToPx(4);
			TextViewCompat.SetTextAppearance(view, Resource.Style.BodyRegular);

			return view;
		}

		public View GetInfoWindow(Marker marker)
		{
			// Returning null keeps the default info window frame and puts the GetInfoContents view
			// inside it.
			return null;
		}

		public void OnInfoWindowClick(Marker marker)
		{
			var locationInfo = _markerInfoLookup[marker.Id];
			Mvx.Resolve<IExternalLinkService>().OpenInMaps(locationInfo);
		}
	}

	public class MapMarkersValueConverter : MvxValueConverter<ObservableCollection<ATMLocatorViewModel.ATMRowViewModel>, IList<MarkerOptions>>
	{
		Bitmap _icnMapMarker;

		public MapMarkersValueConverter(Bitmap mapMarker)
		{
			_icnMapMarker = mapMarker;
		}

		protected override IList<MarkerOptions> Convert(ObservableCollection<ATMLocatorViewModel.ATMRowViewModel> value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A null collection becomes null, which the MapMarkers setter treats as nothing to
			// draw.
			if (value == null)
			{
				return null;
			}

			return value.Select(ModelToMarker).ToList();
		}

		private MarkerOptions ModelToMarker(ATMLocatorViewModel.ATMRowViewModel vm)
		{
			// Coordinates arrive as strings; Double.Parse uses the invariant culture and throws on
			// bad text.
			var lat = Double.Parse(vm.Location.Latitude, System.Globalization.CultureInfo.InvariantCulture);
			var lng = Double.Parse(vm.Location.Longitude, System.Globalization.CultureInfo.InvariantCulture);
			// Decodes the pin from resources if the constructor received null, and caches it for
			// the remaining rows.
			if (_icnMapMarker == null)
				_icnMapMarker = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.ico_map_pin);
			var options = new MarkerOptions()
				.SetPosition(new LatLng(lat, lng))
				.SetIcon(BitmapDescriptorFactory.FromBitmap(_icnMapMarker))
				.SetTitle(vm.Name)
				.SetSnippet(vm.Address);

			return options;
		}
	}
}
