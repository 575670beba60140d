/*
 * The confirmation step of the new-card workflow, shown in workflow_container. On each view
 * creation it binds the toolbar title, adds light-gray separators between rows and after the last
 * row, and runs ShowNewCardCommand on the view model.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Support.V7.Widget;
using MvvmCross.Droid.Views.Attributes;
using Android.Widget;
using Android.Graphics;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Fragments;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard
{
	[MvxFragmentPresentation(typeof(NewCardWorkflowContainerViewModel), Resource.Id.workflow_container)]
	[Register(nameof(ReviewNewCardFragment))]
	public class ReviewNewCardFragment : AldevoFragment<ReviewNewCardViewModel>
	{
		protected override int LayoutResource => Resource.Layout.fragment_new_card_confirmation;

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// A retained instance keeps this fragment across configuration changes. OnViewCreated
			// still runs again for the new view, re-executing the command.
			RetainInstance = true;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			this.BindToolbarTitle();
			// The first divider keeps its default of off. Four visible rows get three lines
			// between them plus one below the last.
			view.FindViewById<RecyclerView>(Resource.Id.rv)
				.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.horizontal_separator_light_gray, showLastDivider: true));
            ViewModel.ShowNewCardCommand.Execute();
        }
    }
}
