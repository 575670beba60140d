/*
 * Shows the help detail screen inside the help landing host's content frame, and hides its call
 * button when the platform service reports a tablet.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;

using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Droid.Views;

using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;

namespace SelvaVan.Droid.Fragments.Help
{
    /// <summary>
    /// Help detail fragment.
    /// </summary>
    [MvxFragmentPresentation(typeof(HelpLandingViewModel), Resource.Id.content_frame)]
    [Register(nameof(HelpDetailFragment))]
    public class HelpDetailFragment : AldevoFragment<HelpDetailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_help_detail;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var callButton = view.FindViewById<FontButton>(Resource.Id.call);
            // The platform service is resolved from the MvvmCross container each time the view is
            // created; on other devices the call button keeps the visibility its layout gives it.
            if (Mvx.Resolve<IPlatformInfoService>().IsTablet)
            {
                callButton.Visibility = ViewStates.Gone;
            }
        }
    }
}
