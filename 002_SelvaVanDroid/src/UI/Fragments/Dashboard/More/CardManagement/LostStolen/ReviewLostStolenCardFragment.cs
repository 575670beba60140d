/*
 * A review step for a lost or stolen card, shown in workflow_container of either workflow host.
 * Each time its view is created it binds the toolbar title, adds light-gray separators to its list
 * and runs the view model's ShowLostOrStolenCardCommand.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Fragments;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
	[MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.workflow_container)]
	[MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.workflow_container)]
	[Register(nameof(ReviewLostStolenCardFragment))]
	public class ReviewLostStolenCardFragment : AldevoFragment<ReviewLostStolenCardViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_review_lost_stolen_card;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// A retained instance survives configuration changes such as rotation. Its view is
			// rebuilt, so OnViewCreated and the command run again.
			RetainInstance = true;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			this.BindToolbarTitle();
			// With the first divider off and the last divider at its default of off, separators
			// appear only between rows. Five visible rows get four lines.
			view.FindViewById<RecyclerView>(Resource.Id.rv)
				.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.horizontal_separator_light_gray, showFirstDivider:false));
			ViewModel.ShowLostOrStolenCardCommand.Execute();
		}
	}
}
