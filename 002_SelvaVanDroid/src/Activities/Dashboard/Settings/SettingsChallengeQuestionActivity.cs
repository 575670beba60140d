/*
 * Lets the user set a challenge question and answer. The screen switches between a grid of choices
 * and a free-text answer field as the view model's MultipleChoice flag changes. OnCreate looks up
 * the views, hooks the keyboard's Done action to the view model's NextUserCommand and subscribes
 * to property changes; OnDestroy removes both handlers.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Settings;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using MvvmCross.Core.ViewModels;
using System;
using System.ComponentModel;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
	[Activity(
		Name = "selvavan.droid.activities.dashboard.settings.SettingsChallengeQuestionActivity",
		ScreenOrientation = ScreenOrientation.Behind,
		WindowSoftInputMode = SoftInput.AdjustResize,
		Theme = "@style/TransparentStatusBar"
	)]
	public sealed class SettingsChallengeQuestionActivity : AldevoActivity<SettingsChallengeQuestionViewModel>
	{
		private RecyclerView _recycler;
		private EditText _editAnswer;
		private RelativeLayout _freeformAnswer;

		protected override int LayoutResource { get { return Resource.Layout.act_dash_settings_challenge_questions; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
			SetSupportActionBar(toolbar);
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetDisplayShowTitleEnabled(false);

			this.SetWindowBackgroundDrawable(Resource.Drawable.scrim_inverse);

			_recycler = FindViewById<RecyclerView>(Resource.Id.dash_login_list);
			_editAnswer = FindViewById<EditText>(Resource.Id.dash_settings_edit_odd_answer);
			_freeformAnswer = FindViewById<RelativeLayout>(Resource.Id.dash_settings_freeform_layout);
			_editAnswer.EditorAction += HandleAnswerSubmit;

			// The number of grid columns comes from an integer resource, so it can differ by
			// screen configuration.
			_recycler.SetLayoutManager(new GridLayoutManager(this, Resources.GetInteger(Resource.Integer.challenge_question_grid_columns)));

			ViewModel.PropertyChanged += OnPropertyChanged;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();

			ViewModel.PropertyChanged -= OnPropertyChanged;
			_editAnswer.EditorAction -= HandleAnswerSubmit;
		}

		private void HandleAnswerSubmit(object sender, TextView.EditorActionEventArgs e)
		{
			// Starting as unhandled lets other actions, and Done while the command is disabled,
			// fall through to the default editor handling.
			e.Handled = false;
			if (e.ActionId == Android.Views.InputMethods.ImeAction.Done)
			{
				var command = ViewModel.NextUserCommand;
				if (command.Enabled)
				{
					e.Handled = true;
					command.Action.Execute(null);
				}
			}
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
		{
			string propertyName = args.PropertyName;
			// The property name is matched as a literal string, so this switch depends on the view
			// model raising exactly "MultipleChoice".
			if (propertyName == "MultipleChoice")
			{
				// Switching to the grid hides the keyboard from the answer field. Switching to
				// free text focuses that field and calls SimulateClick on it with 200.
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
					_editAnswer.RequestFocus();
					_editAnswer.SimulateClick(200);
				}
			}
		}
	}
}
