/*
 * Lets the user pick a payment date on a calendar and stores it in the shared
 * ManagePaymentContainer.Current. The constructor reads the date rules from the container's
 * DateInfo, builds a CalendarViewModel from them and weakly subscribes to its property changes.
 * When the calendar reports a new SelectedDate, this view model copies it, asks DateInfo for the
 * matching post date and pushes that back into the calendar. Running the complete command writes
 * the chosen date to the container and closes the screen.
 */
using System;
using MvvmCross.Platform.WeakSubscription;
using System.ComponentModel;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Services;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    public class EditPaymentDateViewModel : LoadableViewModel, IFormViewModel, IDateSelectionViewModel
    {
        public override string HelpKey => Metadata.HelpKeys.manage_payment;

        public EditPaymentDateViewModel()
        {
            var dates = ManagePaymentContainer.Current.DateInfo;
            // Sets the field directly, not the property, because the setter reads
            // CalendarViewModel, which does not exist yet at this point.
            _selectedDate = DateTimeOffset.Now.ToServerTime().DateTime;
            _completeUserCommand = AsyncUserCommand.Default;
            Title = StringServices.LocalizedString(Metadata.String.EditPaymentDate.title);

            _completeUserCommand = new AsyncUserCommand(DoUpdate, StringServices.LocalizedString(Metadata.String.EditPaymentDate.update), true, false);

            this.CalendarViewModel = new CalendarViewModel(dates.IsTodayAvailable, dates.IsCurrentMonthAvailable, dates.IsSaturdayAvailable, dates.IsSundayAvailable, dates.Holidays);
            // A weak subscription, so the calendar holds no strong reference to this view model;
            // selections come back through CalendarViewModelChanged.
            this.CalendarViewModel.WeakSubscribe(this.CalendarViewModelChanged);

            this.CalendarViewModel.StartLegend = StringServices.LocalizedString(Metadata.String.EditPaymentDate.start);
            this.CalendarViewModel.EndLegend = StringServices.LocalizedString(Metadata.String.EditPaymentDate.end);

            Title = StringServices.LocalizedString(Metadata.String.EditPaymentDate.date_selection_title);
            Header = StringServices.LocalizedString(Metadata.String.EditPaymentDate.date_selection_header);
            Subheader = StringServices.LocalizedString(Metadata.String.EditPaymentDate.date_selection_subheader);

            CompleteUserCommand.Enabled = false;
            // Must run after the calendar is built, since the setter writes the calendar's
            // PostDate and also enables the command.
            this.SelectedDate = ManagePaymentContainer.Current.PaymentDate;
        }

        protected async Task DoUpdate()
        {
            // The container's PaymentDate changes only here; picking dates before completing
            // leaves it untouched.
            ManagePaymentContainer.Current.PaymentDate = this.SelectedDate;
            await this.Close();
        }

        protected CalendarViewModel _calendarViewModel;

        public CalendarViewModel CalendarViewModel
        {
            get { return _calendarViewModel; }
            set { SetProperty(ref _calendarViewModel, value); }
        }

        void CalendarViewModelChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the SelectedDate change is copied; changes to other calendar properties are
            // ignored.
            if (e.PropertyName == Metadata.BindingPropertyNames.SelectedDate)
                this.SelectedDate = this.CalendarViewModel.SelectedDate;
        }


        protected DateTime _selectedDate;

        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                SetProperty(ref _selectedDate, value);

                // Every assignment, even one with an unchanged value, recomputes the post date and
                // then enables the complete command.
                this.CalendarViewModel.PostDate =
                    ManagePaymentContainer.Current.DateInfo.CalculatePostDate(value, true);

                CompleteUserCommand.Enabled = true;
            }
        }

        string _header;

        public string Header
        {
            get
            {
                return _header;
            }
            set { SetProperty(ref _header, value); }
        }

        string _subheader;

        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
        }

        protected AsyncUserCommand _completeUserCommand;

        public AsyncUserCommand CompleteUserCommand
        {
            get { return _completeUserCommand; }
        }
    }

    /// <summary>
    /// Carries a pending payment and a preview flag together as one value, both set once by the
    /// constructor.
    /// </summary>
    public class ManagePaymentParameters
    {
        public PendingPaymentInfo PaymentInfo;
        public bool IsPreview;

        public ManagePaymentParameters(PendingPaymentInfo paymentInfo, bool isPreview)
        {
            PaymentInfo = paymentInfo;
            IsPreview = isPreview;
        }
    }
}
