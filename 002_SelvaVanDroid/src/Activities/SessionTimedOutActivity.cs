/*
 * Shows the session-timed-out view model on a blue screen with the SessionTimedOut layout. Unlike
 * the session-details screen, it keeps the default Back handling.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.SessionTimedOutActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class SessionTimedOutActivity : AldevoActivity<SessionTimedOutViewModel>
    {
        protected override int LayoutResource => Resource.Layout.SessionTimedOut;
    }
}
