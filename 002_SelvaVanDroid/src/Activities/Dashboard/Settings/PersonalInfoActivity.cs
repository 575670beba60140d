using Android.App;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Droid.Extensions;
using Microsoft.AppCenter.Analytics;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
	[Activity(Name = "selvavan.droid.activities.dashboard.settings.PersonalInfoActivity",
		ScreenOrientation = Android.Content.PM.ScreenOrientation.Behind, Theme = "@style/TransparentStatusBar")]
	public class PersonalInfoActivity : AldevoActivity<PersonalInfoViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.act_dash_settings_personal_info; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			// The toolbar title is bound to the view model rather than set here.
			this.BindToolbarTitle<PersonalInfoViewModel>();

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			// Same inverse scrim background as the other settings screens.
			this.SetWindowBackgroundDrawable(Resource.Drawable.scrim_inverse);
		}
	}
}
