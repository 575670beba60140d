/*
 * Hosts a MapView inside an activity and forwards the activity's lifecycle callbacks to it.
 * Loading starts with GetMapAsync in OnCreate, passing this activity as the callback. When the map
 * is ready, it is stored in GoogleMap and OnMapLoaded is called for subclasses. Until then
 * GoogleMap is null.
 */
using SelvaVan.Core.ViewModels;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.OS;

namespace SelvaVan.Droid.Activities
{
    public abstract class MapActivity<TViewModel> : AldevoActivity<TViewModel>, IOnMapReadyCallback where TViewModel : BaseViewModel
    {
        public MapView MapView { get; set; }
        public GoogleMap GoogleMap { get; set; }
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            MapView = FindViewById<MapView>(Resource.Id.map);
            // The saved bundle is passed on so the map can restore its own state.
            MapView.OnCreate(bundle);
            MapView.GetMapAsync(this);
        }

        public void OnMapReady(GoogleMap googleMap)
        {
            GoogleMap = googleMap;
            OnMapLoaded();
        }

        /// <summary>
        /// Override point for map setup; it runs only after GoogleMap has been assigned.
        /// </summary>
        public virtual void OnMapLoaded()
        {
        }

        protected override void OnResume()
        {
            // The map resumes before the base class and pauses after it, so it is active for the
            // whole time the activity is.
            MapView.OnResume();
            base.OnResume();
        }

        protected override void OnPause()
        {
            base.OnPause();
            MapView.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            MapView.OnDestroy();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            MapView.OnSaveInstanceState(outState);
        }

        public override void OnLowMemory()
        {
            base.OnLowMemory();
            MapView.OnLowMemory();
        }
    }
}
