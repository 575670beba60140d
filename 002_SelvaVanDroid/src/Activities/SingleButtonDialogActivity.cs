/*
 * Dialog activity that always looks up its primary button, whatever the ViewModel type, and closes
 * when it is tapped, the same as a frame tap.
 */
using Android.OS;

using SelvaVan.Core.Constants;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Views;


namespace SelvaVan.Droid.Activities
{
	public abstract class SingleButtonDialogActivity<TViewModel> : DialogActivity<TViewModel>
        where TViewModel : BaseViewModel
	{
        protected override void OnCreate( Bundle bundle )
        {
            base.OnCreate( bundle );

            primaryButton = FindViewById<FontButton>(Resource.Id.primaryButton);
            primaryButton.Click += OnFrameClicked;
        }

        protected override void OnDestroy()
        {
            // Guarded so OnDestroy does not throw when primaryButton was never assigned.
            if( primaryButton != null )
            {
                primaryButton.Click -= OnFrameClicked;
            }

            base.OnDestroy();
        }
    }
}
