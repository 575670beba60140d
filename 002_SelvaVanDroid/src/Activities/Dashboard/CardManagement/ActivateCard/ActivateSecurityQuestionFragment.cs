/*
 * Fragment shown inside the activate-card workflow's content container that asks one security
 * question. The answer comes either from a grid of choices or from a free-form text field. After
 * the view is created, the fragment watches the view model's MultipleChoice property and shows
 * exactly one of the two inputs. Pressing Done on the keyboard runs NextUserCommand when that
 * command is enabled. Handlers added in OnViewCreated are removed again in OnDestroyView, so
 * recreating the view does not stack subscriptions.
 */
using System;
using System.ComponentModel;

using Android.OS;
using Android.Views;
using Android.Widget;

using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Core.ViewModels.Login;
using SelvaVan.Droid.Extensions;
using Android.Views.InputMethods;
using MvvmCross.Droid.Views.Attributes;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard;
using Android.Support.V7.Widget;


namespace SelvaVan.Droid.Activities.Dashboard.CardManagement.ActivateCard
{
    [Android.Runtime.Register("selvavan.droid.activities.dashboard.settings.cardmanagement.activatecard.ActivateSecurityQuestionFragment")]
    [MvxFragmentPresentation(typeof(ActivateCardWorkflowViewModel), Resource.Id.fragment_activatecard_content)]
    public class ActivateSecurityQuestionFragment : SelvaVan.Droid.Fragments.AldevoFragment<ActivateSecurityQuestionViewModel>
    {


        private RecyclerView _recycler;
        private EditText _editAnswer;
        private RelativeLayout _freeformAnswer;


        protected override int LayoutResource => Resource.Layout.activate_security_question_form_activity;



        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            this.BindToolbarTitle<ActivateSecurityQuestionViewModel>();

            _recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            _freeformAnswer = view.FindViewById<RelativeLayout>(Resource.Id.freeform_answer);
            _editAnswer = view.FindViewById<EditText>(Resource.Id.edit_answer);

            _editAnswer.EditorAction += HandleAnswerSubmit;
            // The grid's column count comes from an integer resource, so different resource
            // configurations can change it without code changes.
            _recycler.SetLayoutManager(new GridLayoutManager(Activity, Resources.GetInteger(Resource.Integer.challenge_question_row_span_count)));

            // Visibility only changes on a MultipleChoice change notification raised after this
            // point. Until then the two inputs keep whatever visibility the layout gives them.
            ViewModel.PropertyChanged += OnPropertyChanged;
        }


        public override void OnDestroyView()
        {
            base.OnDestroyView();

            ViewModel.PropertyChanged -= OnPropertyChanged;
            _editAnswer.EditorAction -= HandleAnswerSubmit;
        }




        private void HandleAnswerSubmit(object sender, TextView.EditorActionEventArgs e)
        {
            // Starts unhandled so that any editor action other than Done, or Done while the
            // command is disabled, still gets the keyboard's default behaviour.
            e.Handled = false;

            if (e.ActionId == ImeAction.Done)
            {
                var command = ViewModel.NextUserCommand;
                // If the command is disabled, nothing runs and the event stays unhandled.
                if (command.Enabled)
                {
                    e.Handled = true;
                    command.Action.Execute(null);
                }
            }
        }



        private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Matches the property name as a string, so renaming MultipleChoice in the view model
            // silently stops this switching.
            if (args.PropertyName == "MultipleChoice")
            {
                // Any value other than true takes the free-form branch.
                if (ViewModel.MultipleChoice == true)
                {
                    _recycler.Visibility = ViewStates.Visible;
                    _freeformAnswer.Visibility = ViewStates.Gone;
                    _editAnswer.HideKeyboard();
                }
                else
                {
                    _recycler.Visibility = ViewStates.Gone;
                    _freeformAnswer.Visibility = ViewStates.Visible;
                    // Focuses the text field and then simulates a tap on it, so the user can type
                    // straight into the free-form answer.
                    _editAnswer.RequestFocus();
                    _editAnswer.SimulateClick();
                }
            }
        }
    }
}
