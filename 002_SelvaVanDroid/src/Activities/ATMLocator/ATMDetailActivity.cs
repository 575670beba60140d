/*
 * Shows one location on a map that cannot be moved by touch, with a single pin, and lists that
 * location's services as text rows. The binding turns the view model's Location into MarkerOptions
 * through MapMarkerValueConverter and assigns them to MapMarker. The MapMarker setter stores the
 * options and tries to place the pin, but that only works once GoogleMap exists, so OnMapLoaded
 * places the stored options again. The service rows are built once in OnCreate from the view
 * model.
 */
using Android.App;
using Android.Content.PM;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Models.API.ATMLocator;
using SelvaVan.Core.ViewModels.ATMLocator;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Utilities;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Converters;
using System;

namespace SelvaVan.Droid.Activities.ATMLocator
{
	[Activity(
		Theme = "@style/AppTheme.Blue",
		Name = "selvavan.droid.activities.atmlocator.ATMDetailActivity",
		ScreenOrientation = ScreenOrientation.Behind,
		WindowSoftInputMode = SoftInput.AdjustNothing
	)]
	public class ATMDetailActivity : MapActivity<ATMDetailViewModel>
	{
		/// <summary>
		/// Last options delivered by the binding, kept so OnMapLoaded can draw the pin when the
		/// binding ran before the map was ready.
		/// </summary>
		MarkerOptions _mapMarkerOptions;
		/// <summary>
		/// Pin currently on the map; each update removes it before adding the new one, so only one
		/// pin is shown.
		/// </summary>
		Marker _mapMarker;

		protected override int LayoutResource => Resource.Layout.pageAtmLocatorDetail;

		public MarkerOptions MapMarker
		{
			get => _mapMarkerOptions;
			set
			{
				_mapMarkerOptions = value;
				UpdateMarker(value);
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			this.SetNavigationBarColor(Android.Graphics.Color.Black);
			this.BindToolbarTitle();

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			this.SetWindowBackgroundDrawable(Resource.Drawable.MainBackground);

			var set = this.CreateBindingSet<ATMDetailActivity, ATMDetailViewModel>();
			var mapMarker = ContextCompat.GetDrawable(this, Resource.Drawable.ico_map_pin).ToBitmap();
			// The converter gets the pin bitmap from this activity's drawable, so it only decodes
			// a fallback if that bitmap is null.
			set.Bind(this).For(v => v.MapMarker).To(vm => vm.Location).WithConversion(new MapMarkerValueConverter(mapMarker));
			set.Apply();

			// Services are read directly rather than bound, so later changes to Location do not
			// rebuild these rows.
			var locations = ViewModel.Location.Services;

			var locationContainer = (LinearLayout)FindViewById(Resource.Id.container_services);

			// Reuses existing children and only adds rows that are missing; for example, 1 child
			// and 3 services adds 2 views.
			while (locationContainer.ChildCount < locations.Count)
			{
				locationContainer.AddView(CreateServiceInfoView());
			}
			for (int i = 0; i < locations.Count; i++)
			{
				var location = locations[i];
				// Assumes every child of the container is a TextView, like the ones
				// CreateServiceInfoView builds.
				var view = locationContainer.GetChildAt(i) as TextView;
				view.Text = location;
				view.Visibility = ViewStates.Visible;
			}
		}

		public override void OnMapLoaded()
		{
			UpdateMarker(MapMarker);
			// With all gestures off, the map acts as a static preview of the location.
			GoogleMap.UiSettings.SetAllGesturesEnabled(false);
		}

		private void UpdateMarker(MarkerOptions newMarker)
		{
			// Missing either one means there is nothing to draw yet, and the options stay stored
			// for the next call.
			if (GoogleMap == null || newMarker == null)
				return;

			_mapMarker?.Remove();

			_mapMarker = GoogleMap.AddMarker(newMarker);

			// Centres on the new pin at zoom 14 and jumps there without animating.
			var update = CameraUpdateFactory.NewCameraPosition(new CameraPosition.Builder()
				.Target(_mapMarker.Position)
				.Zoom(14)
				.Build());

			GoogleMap.MoveCamera(update);
		}

		TextView CreateServiceInfoView()
		{
			var view = new FontTextView(this);

			view.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

			// Mutate gives this drawable its own state, so the tint does not change other users of
			// the same check resource.
			var icon = ContextCompat.GetDrawable(this, Resource.Drawable.check).Mutate();
			DrawableCompat.SetTint(icon, ContextCompat.GetColor(this, Resource.Color.charcoalGrey));

			view.SetCompoundDrawablesWithIntrinsicBounds(icon, null, null, null);
			view.CompoundDrawablePadding = ViewUtilities.DpToPx(4);
			TextViewCompat.SetTextAppearance(view, Resource.Style.BodyRegular);

			return view;
		}
	}

	public class MapMarkerValueConverter : MvxValueConverter<LocationInfo, MarkerOptions>
	{
		Bitmap _icnMapMarker;

		public MapMarkerValueConverter(Bitmap mapMarker)
		{
			_icnMapMarker = mapMarker;
		}

		protected override MarkerOptions Convert(LocationInfo value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Parsed with the invariant culture; a missing or bad coordinate throws during binding.
			var lat = Double.Parse(value.Latitude, System.Globalization.CultureInfo.InvariantCulture);
			var lng = Double.Parse(value.Longitude, System.Globalization.CultureInfo.InvariantCulture);
			// Decodes the pin from resources if the constructor received null, and caches the
			// result for later conversions.
			if (_icnMapMarker == null)
				_icnMapMarker = BitmapFactory.DecodeResource(Android.App.Application.Context.Resources, Resource.Drawable.ico_map_pin);
			var marker = new MarkerOptions()
				.SetPosition(new LatLng(lat, lng))
				.SetIcon(BitmapDescriptorFactory.FromBitmap(_icnMapMarker))
				.SetTitle(value.Name)
				.SetSnippet(value.AddressLine);

			return marker;
		}
	}
}
