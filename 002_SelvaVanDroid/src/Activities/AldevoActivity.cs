/*
 * Base activity for screens bound to a BaseViewModel. It fixes screen orientation by device size,
 * marks the window secure, sets the layout and title, and relays the Android lifecycle to the
 * ViewModel. Subclasses supply LayoutResource and may override the menu, help and orientation
 * members. Pause is forwarded on every pause, but Resume only from the second resume onward, and
 * the ViewModel is disposed only when the activity is really finishing. Menu items send home to
 * OnHomePressed and help to the ViewModel's help command, and permission results for two request
 * codes go to the registered IRequestPermissionProvider.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Content;
using Android.Content.PM;
using Android.Annotation;

using Android.Runtime;

using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Droid.Support.V7.AppCompat;

using SelvaVan.Droid.Extensions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Services;

namespace SelvaVan.Droid.Activities
{
    public abstract class AldevoActivity<TViewModel>: MvxAppCompatActivity<TViewModel>
        where TViewModel : BaseViewModel
    {
        protected abstract int LayoutResource { get; }
        protected virtual int MenuResource { get { return Resource.Menu.help; } }
        protected virtual bool HelpEnabled { get { return true; } }
        protected virtual ScreenOrientation HandheldOrientation
        {
            get { return ScreenOrientation.Portrait; }
        }

        protected virtual ScreenOrientation TabletOrientation
        {
            get { return ScreenOrientation.Sensor; }
        }

        private bool _pastFirstView;

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate so the window starts in the chosen orientation.
            // windowIsLarge picks the tablet value (Sensor by default) over the handset one
            // (Portrait).
            RequestedOrientation = Resources.GetBoolean(Resource.Boolean.windowIsLarge) ? TabletOrientation : HandheldOrientation;

            this.SetupNavigationUI();

            base.OnCreate(bundle);
            // The secure flag keeps the window's content out of screenshots and the recent-apps
            // preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            this.SetContentView(LayoutResource);
            // ViewModel is read only after base.OnCreate has run.
            Title = ViewModel.Title;

            Window.DecorView.ForceYieldLayout();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // IsFinishing is false when Android destroys the activity only to recreate it, such as
            // on rotation. The ViewModel therefore outlives those recreations and is disposed only
            // on a real close.
            if (IsFinishing)
            {
                ViewModel.Dispose();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // We don't want to call resume on the first resume, just subsequent resumes.
            if (_pastFirstView)
                ViewModel.Resume();

            // The flag is set after the check, so the very first resume, the one right after
            // OnCreate, skips ViewModel.Resume.
            _pastFirstView = true;
        }

        protected override void OnPause()
        {
            base.OnPause();

            ViewModel.Pause();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (HelpEnabled)
            {
                // Returning true makes the inflated menu show. With HelpEnabled false, no menu is
                // inflated here.
                MenuInflater.Inflate(MenuResource, menu);

                return true;
            }

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
                return OnHomePressed();
            else if (item.ItemId == Resource.Id.help_action)
            {
                ViewModel.ShowHelpCommand.Execute( ViewModel.HelpKey );

                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public virtual bool OnHomePressed()
        {
            // Up in the toolbar behaves the same as the back key.
            OnBackPressed();

            return true;
        }

        public override void OnRequestPermissionsResult( int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults )
        {
            if( requestCode == Constants.Messages.LocatePermissionRequest || requestCode == Constants.Messages.NavigateRequestCode )
            {
                // Only the first grant result is checked. A null or empty array, as when the
                // request is cancelled, counts as Denied. The pending instance is then
                // unregistered whether or not it was null. Results with other request codes are
                // not handled here.
                var service = Mvx.Resolve<IRequestPermissionProvider>();

                var instance = service.Instance;
                if( grantResults != null && grantResults.Length > 0
                    && grantResults[0] == Permission.Granted )
                {
                    instance?.SetResult( Permission.Granted );
                } else {
                    instance?.SetResult( Permission.Denied );
                }

                service.Unregister(instance);
            }
        }
    }
}
