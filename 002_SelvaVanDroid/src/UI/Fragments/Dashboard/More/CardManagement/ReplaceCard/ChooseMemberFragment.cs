/*
 * Shows the member-selection step of card replacement using the fragment_choose_member layout. It
 * adds spacing between list rows after the base view setup and otherwise relies on FormFragment
 * and ChooseMemberViewModel.
 */
using Android.Runtime;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using Android.Content;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform;
using MvvmCross.Platform.Exceptions;
using Android.Views;
using Android.Widget;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    /// <summary>
    /// Only the replace-card workflow container hosts this step.
    /// </summary>
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.replacecard.ChooseMemberFragment")]
    public class ChooseMemberFragment : SelvaVan.Droid.Fragments.FormFragment<ChooseMemberViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.fragment_choose_member;

        #endregion

        #region Lifecycle

        public override void OnViewCreated(View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // A new RecyclerView comes with each view creation, so this decoration is applied once
            // per view.
            view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler)
                .AddItemDecoration(new LinearSpacingItemDecoration());
        }
        #endregion
    }
}
