/*
 * Shows the transfer review in the transfer workflow's master container and selects a row layout
 * for each review row. When the view is created, it binds the toolbar title, adds a row divider on
 * handsets only, and then runs the view model's show-review command. The template selector tests
 * two interfaces first, then the nested row view model types, and throws for any type it does not
 * know.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    /// <summary>
    /// Placed in the transfer workflow container, in its content frame.
    /// </summary>
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.master_container)]
    [Register("ReviewTransferFragment")]
    public class ReviewTransferFragment : AldevoFragment<ReviewTransferViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_review_transfer;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment instance is kept across configuration changes, together with its view
            // model reference.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle<ReviewTransferViewModel>();
            // Tablets skip the divider decoration, and the isTablet resource decides this per
            // configuration.
            if(!Resources.GetBoolean(Resource.Boolean.isTablet))
            {
                view.FindViewById<global::Android.Support.V7.Widget.RecyclerView>(Resource.Id.tableRecyclerView)
                    .AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.divider_1, false, true));
            }

            // Runs after the decoration is in place, and runs again whenever the retained
            // fragment's view is rebuilt.
            ViewModel.ShowReviewTransferCommand.Execute();
        }
    }

    public class ReviewTransferTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            // The interface checks come first, so a row that implements IFromToRowViewModel gets
            // the from-to layout even if it is also one of the nested types below.
            if(forItemObject is IFromToRowViewModel)
                return Resource.Layout.cell_row_from_to;
            // This plain if still works like the else-if chain, because every branch returns.
            if(forItemObject is IWithdrawPostViewModel)
                return Resource.Layout.cell_row_withdraw_post;
            else if(forItemObject is ReviewTransferViewModel.TransferAmountRowViewModel)
                return Resource.Layout.cell_row_basic;
            else if(forItemObject is ReviewTransferViewModel.MemoRowViewModel)
                return Resource.Layout.cell_row_edit_basic;
            else if(forItemObject is ReviewTransferViewModel.ApplyToYearRowViewModel)
                return Resource.Layout.item_review_transfer_apply_to_year;
            else if(forItemObject is ReviewTransferViewModel.AgreeRowViewModel)
                return Resource.Layout.cell_row_disclaimer;
            // Any unknown row type throws, and the message names its runtime type. A null row
            // throws from GetType instead.
            throw new MvvmCross.Platform.Exceptions.MvxException("Did not recognize RowViewModel type " + forItemObject.GetType());
        }
    }
}
