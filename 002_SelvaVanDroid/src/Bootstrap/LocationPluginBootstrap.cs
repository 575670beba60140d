/*
 * An empty bootstrap class that has MvvmCross load the Location plugin, using the Fused Android
 * implementation.
 */
using Android.Locations;
using MvvmCross.Platform.Plugins;

namespace SelvaVan.Droid.Bootstrap
{
    public class LocationPluginBootstrap : MvxLoaderPluginBootstrapAction<MvvmCross.Plugins.Location.PluginLoader, MvvmCross.Plugins.Location.Fused.Droid.Plugin>
    {
    }
}
