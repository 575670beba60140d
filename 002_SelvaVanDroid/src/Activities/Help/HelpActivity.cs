using Android.App;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels.Help;

namespace SelvaVan.Droid.Activities.Help
{
	/// <summary>
	/// The help screen a view model's help command opens on Android (BaseViewModel.OnShowHelp). It opens the help
	/// overview with the asking screen's help key and finishes, so back from the overview returns to that screen.
	/// </summary>
	[Activity(Theme = "@style/TransparentStatusBar", ScreenOrientation = ScreenOrientation.Behind)]
	public class HelpActivity : AldevoActivity<HelpViewModel>
	{
		protected override int LayoutResource => Resource.Layout.activity_help;
		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			ViewModel.ShowHelpLandingCommand.Execute(null);
			Finish();
		}
	}
}
