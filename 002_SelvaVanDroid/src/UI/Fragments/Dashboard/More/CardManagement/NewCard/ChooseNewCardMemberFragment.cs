/*
 * A form fragment for choosing the member who receives a new card, shown in settings_card of the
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
	[Register("selvavan.droid.fragments.dashboard.more.cardmanagement.newcard.ChooseNewCardMemberFragment")]
	public class ChooseNewCardMemberFragment : FormFragment<ChooseNewCardMemberViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_choose_new_card_member;

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// The fragment_choose_new_card_member layout must hold an AldevoRecyclerView with id
			// rv. Spacing is added after the base view setup.
			var recyclerView = view.FindViewById<AldevoRecyclerView>(Resource.Id.rv);
			recyclerView.AddItemDecoration(new LinearSpacingItemDecoration());
		}
	}
}
