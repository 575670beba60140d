/*
 * Extends the MvvmCross activity lifetime monitor so that every activity resume, after the base
 * handling, also raises a parameterless ActivityResumed event.
 */
using System;
using Android.App;
using MvvmCross.Droid.Views;

namespace SelvaVan.Droid
{
    public class AldevoLifetimeMonitor : MvxAndroidLifetimeMonitor, IActivityResume
    {
        public override void OnResume(Activity activity)
        {
            base.OnResume(activity);

            FireActivityResumed();
        }

        private void FireActivityResumed()
        {
            if (ActivityResumed != null)
            {
                ActivityResumed();
            }
        }

        public event Action ActivityResumed;
    }
}
