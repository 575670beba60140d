/*
 * Shows the account-type choice of the add-account workflow as a form whose items are arranged in
 * a two-column grid with spacing between them.
 */
using SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount;
using SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount;
using MvvmCross.Droid.Views.Attributes;
using Android.Views;
using Android.OS;
using Android.Runtime;
using SelvaVan.Droid.Views.Recycler;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.AddAccount
{
	[MvxFragmentPresentation(typeof(TransferAccountWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
	[Register("selvavan.droid.fragments.dashboard.transfers.addaccount.TypeOfAccountFragment")]
	public class TypeOfAccountFragment : FormFragment<TypeOfAccountViewModel>
    {
		/// <summary>
		/// This reuses the IRA year layout, which must contain tableRecyclerView; otherwise the
		/// lookup below yields null and the next call throws.
		/// </summary>
		protected override int LayoutResource => Resource.Layout.fragment_ira_year;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			var recycler = view.FindViewById<RecyclerView>(Resource.Id.tableRecyclerView);
			recycler.AddItemDecoration(new GridSpacingItemDecoration());
			// Span count 2 places two items per row, filling the left cell and then the right one
			// before wrapping.
			recycler.SetLayoutManager(new GridLayoutManager(Activity, 2));
		}
    }
}
