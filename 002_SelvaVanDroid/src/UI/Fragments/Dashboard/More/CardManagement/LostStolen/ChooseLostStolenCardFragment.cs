/*
 * A form fragment that lists the cards to pick for a lost or stolen report. It adds spacing
 * between the rows of its recycler view after the base view setup.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Fragments;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Views.Recycler;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
	/// <summary>
	/// It is shown in settings_card whether the host is the replace-card workflow container or the
	/// lost/stolen workflow container.
	/// </summary>
	[MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.settings_card)]
	[MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.settings_card)]
	[Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.ChooseLostStolenCardFragment")]
	public class ChooseLostStolenCardFragment : FormFragment<ChooseLostStolenCardViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_choose_account_card_management;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// fragment_choose_account_card_management must contain an AldevoRecyclerView with id
			// rv. The same layout serves the new-card account chooser.
			var recyclerView = view.FindViewById<AldevoRecyclerView>(Resource.Id.rv);
			recyclerView.AddItemDecoration(new LinearSpacingItemDecoration());
		}
	}
}
