/*
 * Shows the deposit review in the deposit workflow's master container and chooses a row layout for
 * each review row. When the view is created, the fragment binds the toolbar title, adds a divider
 * decoration to the table recycler, and then runs the view model's show-deposit command. The
 * template selector maps the two known row view model types to their layouts and throws for any
 * other type.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Activities.Dashboard.Deposit;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard.Deposit
{
    /// <summary>
    /// Shown in the deposit workflow container. The second argument is the id of the content
    /// frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(DepositWorkflowContainerViewModel), Resource.Id.master_container)]
    [Register("ReviewDepositFragment")]
    public class ReviewDepositFragment : AldevoFragment<ReviewDepositViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_review_deposit;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance is kept across configuration changes, so its fields, including
            // the view model reference, survive a rebuild of the view.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle<ReviewDepositViewModel>();

            // This passes false and then true to the divider decoration, whereas the add-account
            // review passes true for both.
            view.FindViewById<global::Android.Support.V7.Widget.RecyclerView>(Resource.Id.tableRecyclerView)
                .AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.divider_1, false, true));

            // Runs every time the view is created, including when the view of the retained
            // fragment is rebuilt after a configuration change.
            ViewModel.ShowDepositCommand.Execute();
        }
    }


    public class ReviewDepositTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // The layout resource id itself is returned as the item's view type.
            if(forItemObject is ReviewDepositViewModel.CheckImageRowViewModel)
                return Resource.Layout.view_deposit_checkimage;
            else if(forItemObject is ReviewDepositViewModel.DepositAmountToRowViewModel)
                return Resource.Layout.item_review_deposit_amount_to;
            // Any other row type throws, and the message names its runtime type, so a new row type
            // needs a branch here. A null row throws from GetType before the message is built.
            throw new MvvmCross.Platform.Exceptions.MvxException("Did not recognize type " + forItemObject.GetType());
        }
    }
}
