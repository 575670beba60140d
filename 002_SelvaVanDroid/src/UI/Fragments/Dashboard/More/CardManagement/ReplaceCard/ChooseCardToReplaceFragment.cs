/*
 * Shows the list of cards the user can choose to replace. It binds the toolbar title and adds
 * spacing between list rows once the base view setup is done.
 */
using Android.Runtime;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform.Exceptions;


namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    /// <summary>
    /// Unlike the other steps, this presentation names only the content frame and no host view
    /// model type.
    /// </summary>
    [MvxFragmentPresentation(FragmentContentId = Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("ChooseCardToReplaceFragment")]
    public class ChooseCardToReplaceFragment : SelvaVan.Droid.Fragments.FormFragment<ChooseCardToReplaceViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.fragment_choose_replace_card;

        #endregion

        #region Lifecycle

        public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Runs after base.OnViewCreated, so the title binding is made on a view the base class
            // has already set up.
            this.BindToolbarTitle();

            view.FindViewById<AldevoRecyclerView>(Resource.Id.Recycler)
                .AddItemDecoration(new LinearSpacingItemDecoration());
        }

        #endregion
    }
}
