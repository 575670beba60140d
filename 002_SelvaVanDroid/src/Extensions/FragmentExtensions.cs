/*
 * The fragment version of the toolbar-title binding. The host activity must be an
 * AppCompatActivity whose layout contains the toolbar id, and the title binds to the fragment's
 * view model. It needs an attached activity, so call it only once the fragment is attached.
 */
using Android.Support.V7.App;
using Android.Support.V7.Widget;

using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Fragments;

using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Extensions
{
    public static class FragmentExtensions
    {
        public static void BindToolbarTitle<TViewModel>(this AldevoFragment<TViewModel> fragment)
            where TViewModel : BaseViewModel
        {
            var activity = (AppCompatActivity)fragment.Activity;

            activity.SetSupportActionBar(activity.FindViewById<Toolbar>(Resource.Id.toolbar));
            activity.SupportActionBar.SetDisplayShowTitleEnabled(true);

            var set = fragment.CreateBindingSet<AldevoFragment<TViewModel>, TViewModel>();
            set.Bind(activity.SupportActionBar)
                .For("Title")
                .To(vm => vm.Title)
                .Apply();
        }
    }
}
