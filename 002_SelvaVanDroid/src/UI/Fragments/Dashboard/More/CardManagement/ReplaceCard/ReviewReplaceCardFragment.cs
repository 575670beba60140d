/*
 * Shows the review step of card replacement in the master container, listing rows separated by
 * dividers. It keeps its instance across configuration changes. When its view is created, it binds
 * the toolbar title and then executes the view model's ShowChooseCardCommand.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    /// <summary>
    /// Placed in master_container rather than the frame layout used by the other steps.
    /// </summary>
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.master_container)]
    [Register("ReviewReplaceCardFragment")]
    public class ReviewReplaceCardFragment : SelvaVan.Droid.Fragments.AldevoFragment<ReviewReplaceCardViewModel>
    {
        #region Properties
        protected override int LayoutResource => Resource.Layout.fragment_review_replace_card;

        #endregion

        #region Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set in OnCreate, so the same fragment instance and its view model survive activity
            // recreation while only the view is rebuilt.
            this.RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle();

            var recycler = view.FindViewById<RecyclerView>(Resource.Id.Recycler);
            recycler.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.list_divider, false, false));

            // Runs on every view creation, so it also runs again when the view is rebuilt after a
            // configuration change.
            ViewModel.ShowChooseCardCommand.Execute();
        }

        #endregion
    }
}
