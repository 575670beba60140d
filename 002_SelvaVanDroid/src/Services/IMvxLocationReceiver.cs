/*
 * Receives the four location-listener callbacks: a new location, a provider being enabled or
 * disabled, and a provider status change with an extras bundle.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace SelvaVan.Droid.Services
{
    public interface IMvxLocationReceiver
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }
}
