/*
 * An empty bootstrap class that has MvvmCross setup load the Visibility plugin through its loader.
 */
using MvvmCross.Platform.Plugins;
using MvvmCross.Plugins.Visibility;

namespace SelvaVan.Droid.Bootstrap
{
    public class VisibilityPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
    {
    }
}
