/*
 * Hosts the message center and places the landing and detail view models as fragments in two fixed
 * containers. Show maps the requested view model type to its container and replaces that
 * container's fragment. Close removes the fragment from the matching container. On phones, back
 * first closes an open detail fragment before falling back to the default behaviour, and the home
 * button hides the keyboard before navigating.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Droid.Extensions;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using System;

namespace SelvaVan.Droid.Activities.MessageCenter
{
    /// <summary>
    /// Orientation and screen size changes are declared as handled, so rotating the device does not
    /// recreate the activity and its fragments.
    /// </summary>
    [Activity(Theme = "@style/TransparentStatusBar"
        , ScreenOrientation = ScreenOrientation.Behind, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MessagesContainerActivity : AldevoActivity<MessagesContainerViewModel>
    {
        protected override int LayoutResource => Resource.Layout.screen_message_center;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            this.BindToolbarTitle ();
            SupportActionBar.SetDisplayHomeAsUpEnabled (true);

            this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);

        }

        /// <summary>
        /// Returns true for every view model, including other types, for which nothing is removed.
        /// </summary>
        public bool Close (IMvxViewModel viewModel)
        {
            if (viewModel is MessageCenterLandingViewModel)
            {
                var fragment = SupportFragmentManager.FindFragmentById (Resource.Id.messageCenterChildFragment);

                SupportFragmentManager.BeginTransaction ().Remove (fragment).Commit ();
            }

            if (viewModel is MessageCenterDetailViewModel)
            {
                var fragment = SupportFragmentManager.FindFragmentById (Resource.Id.messageDetailContainer);

                SupportFragmentManager.BeginTransaction ().Remove (fragment).Commit ();
            }


            return true;
        }

        /// <summary>
        /// Only the landing and detail view models set a container id. The fragment created from
        /// the request then replaces whatever that container currently holds.
        /// </summary>
        public bool Show (MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentPresentationAttribute fragmentAttribute)
        {
            int containerViewId = 0;

            if (request.ViewModelType == typeof (MessageCenterLandingViewModel))
            {
                containerViewId = Resource.Id.messageCenterChildFragment;
            }

            if (request.ViewModelType == typeof (MessageCenterDetailViewModel))
            {
                containerViewId = Resource.Id.messageDetailContainer;
            }

            SupportFragmentManager.BeginTransaction ().Replace (containerViewId, request.CreateFragment (this, bundle)).Commit ();

            return true;
        }

        public override void OnBackPressed()
        {
            var platformInfoService = Mvx.Resolve<IPlatformInfoService> ();

            // On a tablet the detail container is left alone, and back goes straight to the base
            // behaviour.
            if (platformInfoService.IsTablet == false)
            {
                var detailFragment = SupportFragmentManager.FindFragmentById (Resource.Id.messageDetailContainer);

                if (detailFragment != null)
                {
                    SupportFragmentManager.BeginTransaction ().Remove (detailFragment).Commit ();
                    return;
                }
            }

            base.OnBackPressed ();
        }

        public override bool OnHomePressed()
        {
            // Hides the keyboard before the base class handles the home button.
            this.HideKeyboard ();

            return base.OnHomePressed ();
        }
    }
}
