/*
 * Sets up the shared parts of form screens after the base class has created the activity. It looks
 * up the header, subheader, buttons, button container and progress view by id, so the layout must
 * contain each of these ids. The cancel button is bound to CancelUserCommand only for cancellable
 * view models and is hidden otherwise. The progress view follows IsLoading only for loadable view
 * models and is hidden otherwise. The next button is always hidden.
 */
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace SelvaVan.Droid.Activities
{
    public abstract class FormActivity<TViewModel> : AldevoActivity<TViewModel> where TViewModel : BaseViewModel, IFormViewModel
    {
        public TextView Header { get; private set; }
        public TextView Subheader { get; private set; }
        public Button CompleteButton { get; private set; }
        public Button CancelButton { get; private set; }
        public ViewGroup FormButtonContainer { get; private set; }
        public View Progress { get; private set; }
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Header = FindViewById<TextView>(Resource.Id.formHeader);
            Subheader = FindViewById<TextView>(Resource.Id.subHeader);
            CompleteButton = FindViewById<Button>(Resource.Id.completeButton);
            CancelButton = FindViewById<Button>(Resource.Id.cancelButton);
            FormButtonContainer = FindViewById<ViewGroup>(Resource.Id.formButtonContainer);
            Progress = FindViewById(Resource.Id.progress);

            if(ViewModel is ICancellableFormViewModel)
            {
                var cancellableBindingSet = this.CreateBindingSet<FormActivity<TViewModel>, ICancellableFormViewModel>();
                // Binding the cancel button to the command covers both its click and its enabled
                // state through the single "All" target.
                cancellableBindingSet.Bind(CancelButton).For("All").To(vm => vm.CancelUserCommand);
                cancellableBindingSet.Apply();
            }
            else CancelButton.Visibility = ViewStates.Gone;
            
            FindViewById(Resource.Id.nextButton).Visibility = ViewStates.Gone;

            if (ViewModel is ILoadableViewModel)
            {
                var loadableBindingSet = this.CreateBindingSet<FormActivity<TViewModel>, ILoadableViewModel>();
                // The "Visibility" converter turns the boolean IsLoading into a view state, so the
                // spinner shows only while loading.
                loadableBindingSet.Bind(Progress).For("Visibility").To(vm => vm.IsLoading).WithConversion("Visibility");
                loadableBindingSet.Apply();
            }
            else Progress.Visibility = ViewStates.Gone;
        }
    }
}
