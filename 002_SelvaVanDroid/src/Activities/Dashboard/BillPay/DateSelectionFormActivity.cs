/*
 * Provides a reusable date-picking form: any view model that is a form and a date-selection view
 * model gets the DateSelectionFormScreen layout, with its calendar view bound to the view model's
 * CalendarViewModel. EditPaymentDateActivity is the only concrete screen declared here and
 * inherits all of this unchanged.
 */
using Android.App;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Core;

namespace SelvaVan.Droid.Activities.Dashboard.BillPay
{
    public abstract class DateSelectionFormActivity<TViewModel> : FormActivity<TViewModel>
        where TViewModel : BaseViewModel, IFormViewModel, IDateSelectionViewModel
    {
        protected override int LayoutResource => Resource.Layout.DateSelectionFormScreen;

        public CalendarView CalendarView { get; set; }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            this.BindToolbarTitle<TViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            CalendarView = FindViewById<CalendarView>(Resource.Id.calendarView);

            // Typing the set against IDateSelectionViewModel lets CalendarViewModel resolve
            // through the interface, whatever TViewModel is. Apply must follow the Bind calls or
            // the calendar never receives its DataContext.
            var set = this.CreateBindingSet<DateSelectionFormActivity<TViewModel>, IDateSelectionViewModel>();
            set.Bind(CalendarView).For(v => v.DataContext).To(vm => vm.CalendarViewModel);
            set.Apply();
        }
    }

    /// <summary>
    /// The generic base is abstract, so a closed subclass like this one is what carries the
    /// Activity attribute.
    /// </summary>
    [Activity(Theme = "@style/TransparentStatusBar", ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
    public class EditPaymentDateActivity : DateSelectionFormActivity<Core.ViewModels.Dashboard.BillPay.PayBill.EditPaymentDateViewModel>
    {
    }
}
