/*
 * An empty bootstrap class that has MvvmCross setup load the Messenger plugin through its loader.
 */
namespace SelvaVan.Droid.Bootstrap
{
    using MvvmCross.Platform.Plugins;
    using MvvmCross.Plugins.Messenger;

    public class MessengerPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
	{
	}
}
