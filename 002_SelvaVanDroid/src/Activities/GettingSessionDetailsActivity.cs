/*
 * Shows the session-details view model on a blue screen that reuses the GeneralError layout, and
 * ignores the Back button so the user cannot leave it that way.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.GettingSessionDetailsActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class GettingSessionDetailsActivity : AldevoActivity<GettingSessionDetailsViewModel>
    {
        protected override int LayoutResource => Resource.Layout.GeneralError;

        public override void OnBackPressed()
        {
            //Disable going back to previous activity
        }
    }
}
