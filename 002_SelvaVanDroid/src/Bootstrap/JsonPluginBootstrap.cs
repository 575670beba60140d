/*
 * An empty bootstrap class that has MvvmCross setup load the Json plugin through its loader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Json;

namespace SelvaVan.Droid.Bootstrap
{
    public class JsonPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
