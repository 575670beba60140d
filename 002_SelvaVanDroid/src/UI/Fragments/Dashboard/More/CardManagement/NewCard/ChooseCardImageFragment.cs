/*
 * A form fragment for choosing a card image in the new-card workflow, shown in settings_card of
 * the workflow host.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Droid.Fragments;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard;
using SelvaVan.Droid.Views.Recycler;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard
{
	[MvxFragmentPresentation(typeof(NewCardWorkflowContainerViewModel), Resource.Id.settings_card)]
	[Register("selvavan.droid.fragments.dashboard.more.cardmanagement.newcard.ChooseCardImageFragment")]
	public class ChooseCardImageFragment : FormFragment<ChooseCardImageViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_cards_activity_new;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			// The toolbar title binding is made before base.OnViewCreated. The list spacing is
			// added after it.
			this.BindToolbarTitle();
			base.OnViewCreated(view, savedInstanceState);

			// The fragment_cards_activity_new layout must contain an AldevoRecyclerView with id
			// rv.
			var recyclerView = view.FindViewById<AldevoRecyclerView>(Resource.Id.rv);
			recyclerView.AddItemDecoration(new LinearSpacingItemDecoration());
		}
	}
}
