/*
 * An empty bootstrap class that has MvvmCross setup load the Settings plugin through its loader.
 */
namespace SelvaVan.Droid.Bootstrap
{
	using Cheesebaron.MvxPlugins.Settings;
    using MvvmCross.Platform.Plugins;

	public class SettingsPluginBootstrap : MvxPluginBootstrapAction<PluginLoader>
	{
	}
}
