/*
 * Hosts the More section in more_container_layout, portrait only and with a transparent status bar
 * theme.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/TransparentStatusBar",
              Name = "selvavan.droid.activities.dashboard.settings.MoreContainerActivity")]
    public class MoreContainerActivity : AldevoActivity<MoreContainerViewModel>
    {
        protected override int LayoutResource => Resource.Layout.more_container_layout;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            // Uses the splash drawable as window background, as the bill-pay and activation
            // screens do.
            this.SetWindowBackgroundDrawable(Resource.Drawable.splash);
        }
    }
}
