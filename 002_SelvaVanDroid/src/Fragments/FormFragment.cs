using Android.OS;
using Android.Views;
using Android.Widget;

using SelvaVan.Core.ViewModels;

using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// The base fragment to use for all forms.
    /// </summary>
    public abstract class FormFragment<TViewModel> : AldevoFragment<TViewModel>
        where TViewModel : BaseViewModel, IFormViewModel
    {
        /// <summary>
        /// Gets the header <see cref="TextView"/>.
        /// </summary>
        /// <value>The header <see cref="TextView"/>.</value>
        public TextView Header { get; private set; }

        /// <summary>
        /// Gets the subheader <see cref="TextView"/>.
        /// </summary>
        /// <value>The subheader <see cref="TextView"/>.</value>
        public TextView Subheader { get; private set; }

        /// <summary>
        /// Gets the complete <see cref="Button"/>.
        /// </summary>
        /// <value>The complete <see cref="Button"/>.</value>
        public Button CompleteButton { get; private set; }

        /// <summary>
        /// Gets the cancel <see cref="Button"/>.
        /// </summary>
        /// <value>The cancel <see cref="Button"/>.</value>
        public Button CancelButton { get; private set; }

        /// <summary>
        /// Gets the <see cref="ViewGroup"/> containing any form buttons.
        /// </summary>
        /// <value>The <see cref="ViewGroup"/> containing the form buttons.</value>
        public ViewGroup FormButtonContainer { get; private set; }

        /// <summary>
        /// Gets the loading progress <see cref="View"/>.
        /// </summary>
        /// <value>The <see cref="View"/> shown while the form is loading.</value>
        public View Progress { get; private set; }

        /// <summary>
        /// Gets the workflow progress <see cref="ProgressBar"/>.
        /// </summary>
        /// <value>The workflow progress <see cref="ProgressBar"/>.</value>
        public ProgressBar WorkflowProgress { get; private set; }

        /// <summary>
        /// Gets the previous <see cref="Button"/>.
        /// </summary>
        /// <value>The previous <see cref="Button"/>.</value>
        public  Button PreviousButton { get; private set; }

        /// <summary>
        /// Gets the next <see cref="Button"/>.
        /// </summary>
        /// <value>The next <see cref="Button"/>.</value>
        public Button NextButton { get; private set; }

        /// <summary>
        /// Gets the <see cref="ViewGroup"/> containing the workflow buttons.
        /// </summary>
        /// <value>The <see cref="ViewGroup"/> containing the workflow buttons.</value>
        public ViewGroup WorkflowButtonContainer { get; private set; }

        /// <summary>
        /// Called immediately after the fragment's view is created.
        /// </summary>
        /// <param name="view">The newly created view.</param>
        /// <param name="savedInstanceState">The saved state of the fragment.</param>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Every form layout is expected to contain all of these ids. The visibility code below
            // dereferences the containers, the cancel button and the progress view without null
            // checks.
            Header = View.FindViewById<TextView>(Resource.Id.header);
            Subheader = View.FindViewById<TextView>(Resource.Id.subheader);
            CompleteButton = View.FindViewById<Button>(Resource.Id.complete_form);
            CancelButton = View.FindViewById<Button>(Resource.Id.cancel_form);
            FormButtonContainer = View.FindViewById<ViewGroup>(Resource.Id.form_button_container);
            Progress = View.FindViewById(Resource.Id.round_token);
            WorkflowProgress = View.FindViewById<ProgressBar>(Resource.Id.workflow_progress);
            PreviousButton = View.FindViewById<Button>(Resource.Id.form_previous);
            NextButton = View.FindViewById<Button>(Resource.Id.form_next);
            WorkflowButtonContainer = View.FindViewById<ViewGroup>(Resource.Id.workflow_button_container);

            // Workflow view models show previous and next navigation plus a progress bar instead
            // of the complete and cancel buttons, so the two containers are always toggled
            // together.
            if (ViewModel is IWorkflowViewModel)
            {
                WorkflowButtonContainer.Visibility = ViewStates.Visible;
                FormButtonContainer.Visibility = ViewStates.Gone;

                var bindingSet = this.CreateBindingSet<FormFragment<TViewModel>, IWorkflowViewModel>();
                // The workflow's progress value goes through the NormalizeProgress converter
                // before it reaches the bar.
                bindingSet.Bind(WorkflowProgress).For(v => v.Progress).To(vm => vm.Progress).WithConversion("NormalizeProgress");
                // The previous button runs the workflow's cancel command, so stepping back out of
                // the first step ends the workflow.
                bindingSet.Bind(PreviousButton).For("All").To(vm => vm.CancelUserCommand);
                bindingSet.Apply();
            }
            else
            {
                WorkflowButtonContainer.Visibility = ViewStates.Gone;
                FormButtonContainer.Visibility = ViewStates.Visible;
            }

            // The cancel button is hidden, not left inert, when the view model cannot be
            // cancelled.
            if (ViewModel is ICancellableFormViewModel)
            {
                var bindingSet = this.CreateBindingSet<FormFragment<TViewModel>, ICancellableFormViewModel>();
                bindingSet.Bind(CancelButton).For("All").To(vm => vm.CancelUserCommand);
                bindingSet.Apply();
            }
            else
            {
                CancelButton.Visibility = ViewStates.Gone;
            }

            // The round_token view is the loading indicator. Without a loadable view model it
            // stays hidden.
            if (ViewModel is ILoadableViewModel)
            {
                var bindingSet = this.CreateBindingSet<FormFragment<TViewModel>, ILoadableViewModel>();
                bindingSet.Bind(Progress).For(nameof(Progress.Visibility)).To(vm => vm.IsLoading).WithConversion("Visibility");
                bindingSet.Apply();
            }
            else
            {
                Progress.Visibility = ViewStates.Gone;
            }
        }
    }
}
