/*
 * Defines a generic full-window confirmation screen and three registrations of it for different
 * view models. The base class uses the Success layout. After creation, it extends the window under
 * the system UI and sets the window background drawable. It ignores Back presses. The three
 * subclasses add no members; each one registers an activity name for its own view model.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using Android.OS;

namespace SelvaVan.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.BaseSuccessActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class BaseSuccessActivity<TViewModel> : AldevoActivity<TViewModel> where TViewModel : SuccessViewModel
    {
        protected override int LayoutResource => Resource.Layout.Success;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Both window calls come after base.OnCreate, so they apply to the window the base
            // class has already set up.
            this.WindowIgnoreSystemUI();
            this.SetWindowBackgroundDrawable(Resource.Drawable.ic_window_error);
        }

        public override void OnBackPressed()
        {
            // No-op to disable finishing the Success activity
        }
    }

    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.SuccessActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class SuccessActivity : BaseSuccessActivity<SuccessViewModel>
    {
    }

    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.ReviewLostStolenSuccessActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class ReviewLostStolenSuccessActivity : BaseSuccessActivity<ReviewLostStolenSuccessViewModel>
    {
    }
    
    [Activity(Theme = "@style/AppTheme.Blue", Name = "selvavan.droid.activities.ReceivedActivity", ScreenOrientation = ScreenOrientation.Behind)]
    public class ReceivedActivity : BaseSuccessActivity<ReceivedViewModel>
    {   
    }
}
