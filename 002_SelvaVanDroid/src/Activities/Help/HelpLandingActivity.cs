/*
 * Help landing screen with a search field and a list of help sections; on tablets a detail
 * fragment is shown next to the list. LoadingFinished is bound to QuerySections through the
 * "HelpSections" converter, and on tablets a true value opens the first help item. Show and Close
 * add and remove HelpDetailViewModel fragments in fragment_details_container. On phones, the back
 * button closes an open detail fragment before leaving the screen. Typing in the search field
 * toggles the clear button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using SelvaVan.Core.ViewModels.Help;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView;
using System;

namespace SelvaVan.Droid.Activities.Help
{
	using Android.Content;
	using Android.Support.V4.App;
	using Android.Text;
	using Android.Views;
	using Android.Widget;
	using SelvaVan.Core.ViewModels;
	using MvvmCross.Core.ViewModels;
	using MvvmCross.Droid.Views;
	using MvvmCross.Droid.Views.Attributes;

	[Activity(
		Theme = "@style/TransparentStatusBar",
		LaunchMode = LaunchMode.SingleTop,
		ScreenOrientation = ScreenOrientation.Behind,
		Name = "selvavan.droid.activities.help.HelpLandingActivity"
	)]
	public class HelpLandingActivity : AldevoActivity<HelpLandingViewModel>
	{
		/// <summary>
		/// Read from a resource boolean, so its value comes from the resource configuration that
		/// matches the device.
		/// </summary>
		private bool _isTablet;
		private FontEditText _searchField;
		private ImageView _clearBtn;

		protected override int LayoutResource => Resource.Layout.pageHelpLanding;
		protected override bool HelpEnabled => false;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.BindToolbarTitle();

			_isTablet = Resources.GetBoolean(Resource.Boolean.isTablet);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			_searchField = FindViewById<FontEditText>(Resource.Id.editSearch);
			_clearBtn = FindViewById<ImageView>(Resource.Id.imageView_ClearBtn);

			var set = this.CreateBindingSet<HelpLandingActivity, HelpLandingViewModel>();
			// The setter receives whatever the "HelpSections" converter produces from
			// QuerySections.
			set.Bind(this).For(frag => frag.LoadingFinished).To(vm => vm.QuerySections).WithConversion("HelpSections");
			set.Apply();

			_searchField.TextChanged += OnSearchTextChanged;

			this.SetWindowBackgroundDrawable(Resource.Drawable.MainBackground);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			_searchField.TextChanged -= OnSearchTextChanged;
		}

		public bool LoadingFinished
		{
			get
			{
				var vm = ViewModel;
				// With no view model yet, the property reports that loading is finished.
				if (vm == null)
					return true;

				// Only an empty list gives false; null sections give true, because null is not
				// equal to 0.
				return vm.QuerySections?.Count != 0;
			}
			set
			{
				//auto select the first detail on tablet
				if (value && _isTablet)
				{
					// Opens the first item of the first section through the same command the list
					// would use.
					ViewModel.HelpSelectedCommand.Execute(ViewModel.QuerySections[0].Items[0]);
				}
			}
		}

		private void OnSearchTextChanged(object sender, TextChangedEventArgs args)
		{
			CheckClearButtonState(args.Text.ToString());
		}

		public void CheckClearButtonState(string query)
		{
			// Any non-empty query, even a single space, shows the clear button.
			var hasText = query.Length > 0;

			_clearBtn.Visibility = hasText ? ViewStates.Visible : ViewStates.Gone;
		}

		public bool Show(MvxViewModelRequest request, Bundle bundle, Type fragmentType, MvxFragmentPresentationAttribute fragmentAttribute)
		{
			// Only HelpDetailViewModel requests are given the details container id.
			var detailContainerId = 0;
			if (request.ViewModelType == typeof(HelpDetailViewModel))
			{
				detailContainerId = Resource.Id.fragment_details_container;
			}
			var fragment = request.CreateFragment(this, bundle);
			// Replace keeps at most one fragment in the container at a time.
			SupportFragmentManager.BeginTransaction().Replace(detailContainerId, fragment).Commit();

			return true;
		}

		public override void OnBackPressed()
		{
			var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.fragment_details_container);

			// On a phone, back closes the open detail first; on a tablet, the detail stays and
			// back leaves the activity.
			if (fragment != null && !_isTablet)
			{
				SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
				return;
			}

			base.OnBackPressed();
		}

		public bool Close(IMvxViewModel viewModel)
		{
			// Other view models are not acted on here, but the method still returns true.
			if (viewModel is HelpDetailViewModel)
			{
				var fragment = SupportFragmentManager.FindFragmentById(Resource.Id.fragment_details_container);
				SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
			}
			return true;
		}
	}
}
