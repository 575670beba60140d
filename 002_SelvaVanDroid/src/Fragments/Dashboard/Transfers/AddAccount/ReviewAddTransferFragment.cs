/*
 * Shows the add-account review in the workflow's master container. When the view is created, it
 * binds the toolbar title, adds dividers to the table recycler, and then runs the view model's
 * show-type-of-account command.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount
{
	[MvxFragmentPresentation(typeof(TransferAccountWorkflowContainerViewModel), Resource.Id.master_container)]
	[Register("ReviewAddTransferFragment")]
    public class ReviewAddTransferFragment : AldevoFragment<ReviewAddTransferViewModel>
    {
		protected override int LayoutResource => Resource.Layout.fragment_review_add_transfer;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// The retained instance keeps its view model reference across configuration changes.
			RetainInstance = true;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			this.BindToolbarTitle<ReviewAddTransferViewModel>();
			// Both divider flags are true here, whereas the deposit review passes false as the
			// first flag.
			view.FindViewById<global::Android.Support.V7.Widget.RecyclerView>(Resource.Id.tableRecyclerView)
                .AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.divider_1, true, true));
			// Runs on every view creation, including each rebuild of the retained fragment's view.
			ViewModel.ShowTypeOfAccountCommand.Execute();
		}
    }
}
