using Android.OS;
using Android.Views;

using SelvaVan.Core.ViewModels;

using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// Calendar form with navigation buttons.
    /// </summary>
    /// <typeparam name="TViewModel">The view model type the form will display.</typeparam>
    public abstract class DateSelectionFormFragment<TViewModel> : FormFragment<TViewModel>
        where TViewModel : BaseViewModel, IFormViewModel, IDateSelectionViewModel
    {
        /// <summary>
        /// Gets the layout resource.
        /// </summary>
        /// <value>The layout resource.</value>
        protected override sealed int LayoutResource => Resource.Layout.date_selection_form;

        /// <summary>
        /// This is assigned in OnViewCreated after the base form wiring. Before that it is null.
        /// </summary>
        public Views.CalendarView CalendarView { get; set; }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            CalendarView = View.FindViewById<Views.CalendarView>(Resource.Id.calendar_view);

            var bindings = this.CreateBindingSet<DateSelectionFormFragment<TViewModel>, IDateSelectionViewModel>();
            // The calendar binds to its own child view model through DataContext rather than to
            // the form view model.
            bindings.Bind(CalendarView).For(v => v.DataContext).To(vm => vm.CalendarViewModel);
            bindings.Apply();
        }
    }
}
