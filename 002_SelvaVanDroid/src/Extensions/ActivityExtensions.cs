/*
 * Extension helpers for Android activities. They hide the soft keyboard, bind the support toolbar
 * title to the view model's Title through MvvmCross, and adjust window layout flags, bar colors
 * and the window background. Each window-flag and bar-color helper checks the platform level at
 * run time and does nothing below API 21, so callers need no version checks of their own. The
 * overloads that take a color resource id resolve it with ContextCompat and forward to the Color
 * overload, which holds the version check.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;

using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;

using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Extensions
{
    public static class ActivityExtensions
    {
        public static void HideKeyboard(this Activity activity)
        {
            // The keyboard belongs to the focused view's window, so the token comes from
            // CurrentFocus; when nothing has focus, null is passed instead.
            var inputMethodManager =
                (InputMethodManager)activity.GetSystemService(Context.InputMethodService);

            inputMethodManager.HideSoftInputFromWindow(
                (activity.CurrentFocus == null ? null : activity.CurrentFocus.WindowToken),
                HideSoftInputFlags.NotAlways);
        }

        /// <summary>
        /// Looks up the Toolbar with id toolbar in the current content, so call this after the
        /// layout is set; without that view there is no toolbar to install as the support action
        /// bar.
        /// </summary>
        public static void BindToolbarTitle<TViewModel>(this AldevoActivity<TViewModel> activity) where TViewModel : BaseViewModel
        {
            activity.SetSupportActionBar(activity.FindViewById<Toolbar>(Resource.Id.toolbar));
            activity.SupportActionBar.SetDisplayShowTitleEnabled(true);

            // The binding set uses the activity's own view model as source, so the action bar
            // title follows later changes to Title.
            var set = activity.CreateBindingSet<AldevoActivity<TViewModel>, TViewModel>();
            set.Bind(activity.SupportActionBar)
                .For("Title")
                .To(vm => vm.Title)
                .Apply();
        }

        /// <summary>
        /// Called before the content is set: from API 21 the window takes content transitions, so
        /// views given a transition name animate between screens.
        /// </summary>
        public static void SetupNavigationUI(this Activity activity)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.RequestFeature(WindowFeatures.ContentTransitions);
        }

        /// <summary>
        /// Lays content out behind both the status bar and the navigation bar, and LayoutStable
        /// keeps insets steady. These helpers assign SystemUiVisibility instead of adding flags to
        /// it, so the most recent call decides which flags are set.
        /// </summary>
        public static void WindowIgnoreSystemUI(this Activity activity)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)
                                                               (SystemUiFlags.LayoutStable |
                                                                SystemUiFlags.LayoutHideNavigation |
                                                                SystemUiFlags.LayoutFullscreen);
        }

        /// <summary>
        /// Only the navigation bar is laid under, and any other visibility flags are cleared.
        /// </summary>
        public static void WindowIgnoreNavBar(this Activity activity)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)
                                                               (SystemUiFlags.LayoutHideNavigation);
        }

        /// <summary>
        /// Content extends under the status bar only, with stable insets.
        /// </summary>
        public static void WindowIgnoreStatusBar(this Activity activity)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.DecorView.SystemUiVisibility = (StatusBarVisibility)
                                                               (SystemUiFlags.LayoutStable |
                                                                SystemUiFlags.LayoutFullscreen);
        }

        public static void SetNavigationBarColor(this Activity activity, Color color)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.SetNavigationBarColor(color);
        }

        /// <summary>
        /// The resource id is resolved to a Color first, and the Color overload then applies the
        /// API 21 check.
        /// </summary>
        public static void SetNavigationBarColor(this Activity activity, int colorRes)
            => activity.SetNavigationBarColor(new Color(ContextCompat.GetColor(activity, colorRes)));

        public static void SetStatusBarColor(this Activity activity, Color color)
        {
            if ((int)Build.VERSION.SdkInt >= 21)
                activity.Window.SetStatusBarColor(color);
        }

        public static void SetStatusBarColor(this Activity activity, int colorRes)
            => activity.SetStatusBarColor(new Color(ContextCompat.GetColor(activity, colorRes)));

        /// <summary>
        /// Unlike the other helpers, this one has no version check.
        /// </summary>
        public static void SetWindowBackgroundDrawable(this Activity activity, int drawableResourceId)
        {
            activity.Window.SetBackgroundDrawable(
                ContextCompat.GetDrawable(activity, drawableResourceId));
        }
    }
}
