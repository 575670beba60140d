/*
 * Shows a challenge question that is answered either by picking from a grid of choices or by
 * typing free text. The screen switches between the two whenever the view model raises a change
 * for MultipleChoice. OnCreate looks up the views and subscribes to the answer box's editor action
 * and to the view model's PropertyChanged event, and OnDestroy removes both handlers. Pressing
 * Done in the answer box runs the view model's next command, but only while that command is
 * enabled.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using System.ComponentModel;

namespace SelvaVan.Droid.Activities.Login
{
	[Activity(Theme = "@style/AppTheme.Blue"
		, ScreenOrientation = ScreenOrientation.Behind, WindowSoftInputMode = SoftInput.AdjustResize)]
	public sealed class ChallengeQuestionActivity : AldevoActivity<ChallengeQuestionViewModel>
	{
		protected override int LayoutResource => Resource.Layout.screen_challengequestion;
		protected override bool HelpEnabled => false;

		/// <summary>
		/// These views are looked up once in OnCreate and then reused by the submit,
		/// property-change and teardown handlers.
		/// </summary>
		private RecyclerView _recycler;
		private EditText _editAnswer;
		private RelativeLayout _freeformAnswer;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.WindowIgnoreStatusBar();

			this.SetNavigationBarColor(Android.Graphics.Color.Black);

			this.BindToolbarTitle();

			SupportActionBar.SetDisplayShowTitleEnabled(false);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);

			_recycler = FindViewById<RecyclerView>(Resource.Id.recycler);
			_editAnswer = FindViewById<EditText>(Resource.Id.txtAnswer);
			_freeformAnswer = FindViewById<RelativeLayout>(Resource.Id.layoutFreeformAnswer);

			_editAnswer.EditorAction += HandleAnswerSubmit;

			// The choice grid takes its column count from an integer resource, so the count can
			// differ by device configuration.
			_recycler.SetLayoutManager(
				new GridLayoutManager(
					this,
					this.Resources.GetInteger(Resource.Integer.available_base_challenge_columns)
				)
			);

			ViewModel.PropertyChanged += OnPropertyChanged;

			this.SetWindowBackgroundDrawable (Resource.Mipmap.AldevoBackground);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			(ViewModel as BaseChallengeQuestionViewModel).PropertyChanged -= OnPropertyChanged;

			_editAnswer.EditorAction -= HandleAnswerSubmit;
		}

        private void HandleAnswerSubmit(object sender, TextView.EditorActionEventArgs e)
		{
			// Starts as unhandled, so the system keeps its normal behaviour for other IME actions
			// and for Done while the command is disabled.
			e.Handled = false;

			if (e.ActionId == ImeAction.Done)
			{
				var command = ViewModel.NextUserCommand;

				if (command.Enabled)
				{
					e.Handled = true;
					command.Action.Execute(null);
				}
			}
		}

		private void OnPropertyChanged (object sender, PropertyChangedEventArgs args)
		{
			// Only MultipleChoice changes are acted on; changes to any other property are ignored.
			if (args.PropertyName == nameof(ViewModel.MultipleChoice))
			{
				// True shows the choice grid and hides the keyboard for the text box; false hides
				// the grid, shows the free-text area and gives the answer box focus.
				if (ViewModel.MultipleChoice)
				{
					_recycler.Visibility = ViewStates.Visible;
					_freeformAnswer.Visibility = ViewStates.Gone;

					_editAnswer.HideKeyboard();
				}
				else
				{
					_recycler.Visibility = ViewStates.Gone;
					_freeformAnswer.Visibility = ViewStates.Visible;

					_editAnswer
						.RequestFocus();
					_editAnswer
						.SimulateClick();
				}
			}
		}
	}
}
