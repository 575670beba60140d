/*
 * A form fragment for the ATM card disclaimer step of the new-card workflow, shown in
 * settings_card. It decorates its list with light-gray separators around every row.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Fragments;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard
{
	[MvxFragmentPresentation(typeof(NewCardWorkflowContainerViewModel), Resource.Id.settings_card)]
	[Register("selvavan.droid.fragments.dashboard.more.cardmanagement.newcard.ATMCardDisclaimerFragment")]
	public class ATMCardDisclaimerFragment : FormFragment<ATMCardDisclaimerViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_atm_card_disclaimer;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			var recyclerView = View.FindViewById<RecyclerView>(Resource.Id.rv);
			// Both flags on give a line above the first visible row, one between each pair of
			// rows, and one below the last visible row.
			recyclerView.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.horizontal_separator_light_gray,
				showFirstDivider:true, showLastDivider:true));
		}
	}
}
