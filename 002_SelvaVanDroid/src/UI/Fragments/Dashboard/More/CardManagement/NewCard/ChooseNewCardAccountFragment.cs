/*
 * A form fragment for choosing the account a new card belongs to, shown in settings_card of the
 * new-card workflow host.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Droid.Fragments;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard;
using SelvaVan.Droid.Views.Recycler;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard
{
	[MvxFragmentPresentation(typeof(NewCardWorkflowContainerViewModel), Resource.Id.settings_card)]
	[Register("selvavan.droid.fragments.dashboard.more.cardmanagement.newcard.ChooseNewCardAccountFragment")]
	public class ChooseNewCardAccountFragment : FormFragment<ChooseNewCardAccountViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_choose_account_card_management;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// It shares fragment_choose_account_card_management with the lost/stolen card chooser,
			// so that layout's rv must stay an AldevoRecyclerView.
			var recyclerView = view.FindViewById<AldevoRecyclerView>(Resource.Id.rv);
			recyclerView.AddItemDecoration(new LinearSpacingItemDecoration());
		}
	}
}
