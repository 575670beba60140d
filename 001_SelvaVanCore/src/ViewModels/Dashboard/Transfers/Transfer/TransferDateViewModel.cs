using System;
using System.ComponentModel;
using MvvmCross.Platform.WeakSubscription;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Transfer.TransferDates;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Transfers;

using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer {
    /// <summary>
    /// Transfer date view model.
    /// </summary>
    [Analytics("Transfer - Date", "Transfer")]
    public class TransferDateViewModel : TransferWorkflowViewModel, IDateSelectionViewModel
    {
        #region Constants

        private const int DEFAULT_PROCESSING_DURATION = 3;

        
        private static readonly string POST_DATE_FORMAT = StringServices.LocalizedString("PostDateFormatPrefix") + "{0:MMMM dd, yyyy}";

        /// <summary>
        /// Progress on arriving at this step, where the destination step left off, and once a
        /// date is chosen.
        /// </summary>
        private const double BaseProgress = 0.75;
        private const double DateProgress = 0.8;

        #endregion

        #region Instance Variables

        private DateTime minimumDate;

        private DateTime selectedDate;

        private string postDate;

        private CalendarViewModel calendarViewModel;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets the earliest date that can be selected.
        /// </summary>
        /// <value>The minimum date.</value>
        public DateTime MinimumDate 
        {
            get { return minimumDate; }
            set { SetProperty (ref minimumDate, value); }
        }

        /// <summary>
        /// Gets the date that was selected by the user.
        /// </summary>
        /// <value>The date that was selected by the user.</value>
        public DateTime SelectedDate 
        {
            get { return selectedDate; }
            set {
                SetProperty (ref selectedDate, value);
                // The container is written before its PostDate is read on the next lines, so those
                // reads see the value just chosen.
                TransferContainer.Current.WithdrawDate = value;
                // Skipped while the calendar is not yet assigned, so the setter can run without
                // it.
                if (CalendarViewModel != null)
                    CalendarViewModel.ContainerDates = new CalendarViewModel.ContainerDate (value, TransferContainer.Current.PostDate);
                PostDate = string.Format (POST_DATE_FORMAT, TransferContainer.Current.PostDate);
                Progress = DateProgress;
                CompleteUserCommand.Enabled = IsCompleted;
            }
        }

        /// <summary>
        /// True once a date has been chosen; SelectedDate stays DateTime.MinValue until then.
        /// </summary>
        bool IsCompleted => SelectedDate != DateTime.MinValue;

        /// <summary>
        /// Gets the post date
        /// </summary>
        /// <value>The post date</value>
        public string PostDate {
            get { return postDate; }
            set { SetProperty (ref postDate, value); }
        }

        /// <summary>
        /// Gets the calendar view model.
        /// </summary>
        /// <value>The calendar view model.</value>
        public CalendarViewModel CalendarViewModel {
            get { return calendarViewModel; }
            set { SetProperty (ref calendarViewModel, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferDateViewModel"/> class.
        /// </summary>
        public TransferDateViewModel () : base ()
        {
            Title = StringServices.LocalizedString ("TransferDateTitle");

            var dateInfo = TransferContainer.Current.DateInfo;
            // The calendar is always given the fixed default duration, while the legends below
            // depend on the duration in the date rules.
            CalendarViewModel = new CalendarViewModel (dateInfo.IsTodayAvailable, dateInfo.IsCurrentMonthAvailable, dateInfo.IsSaturdayAvailable, dateInfo.IsSundayAvailable, dateInfo.Holidays, DEFAULT_PROCESSING_DURATION);
            Subheader = StringServices.LocalizedString ("TransferDateHeaderLabel");
            Header = StringServices.LocalizedString ("DatesTitle");
            InitialProgress = (float)BaseProgress;
            // A weak subscription, so the calendar holding this handler does not keep this view
            // model alive.
            CalendarViewModel.WeakSubscribe (OnCalendarViewModelPropertyChanged);
            
            // Picks where the search for the first allowed date starts: today, tomorrow, or the
            // first of next month. If no flag is set, SelectedDate is never assigned and stays
            // DateTime.MinValue.
            if (dateInfo.IsTodayAvailable && dateInfo.IsCurrentMonthAvailable) {
                SelectedDate = CalendarViewModel.GetNextAvailableDate (DateTime.Today, dateInfo);
            } else if (dateInfo.IsCurrentMonthAvailable) {
                SelectedDate = CalendarViewModel.GetNextAvailableDate (DateTime.Today.AddDays (1), dateInfo);
            } else if (dateInfo.IsNextMonthAvailable) {
                var now = DateTime.Today;
                // This is the first day of the current month; AddMonths(1) below turns it into the
                // first of next month. For example, 17 March becomes 1 March and then 1 April.
                var firstDayOfNextMonth = new DateTime (now.Year, now.Month, 1, 0, 0, 0);

                SelectedDate = CalendarViewModel.GetNextAvailableDate (firstDayOfNextMonth.AddMonths (1), dateInfo);

                Subheader = StringServices.LocalizedString ("TransferDateHeaderLabel", DateTime.Now.ToString ("MMM"));
            }

            // With no processing time there is only a start legend; otherwise a separate end
            // legend marks when the transfer completes.
            if (dateInfo.ProcessingDuration == 0) {
                CalendarViewModel.StartLegend = StringServices.LocalizedString ("EarliestDateLabel");
            } else {
                CalendarViewModel.StartLegend = StringServices.LocalizedString ("EarliestAvailableDate");
                CalendarViewModel.EndLegend = StringServices.LocalizedString ("EarliestEndDate");
            }
            // Must run after SelectedDate is set, so the earliest selectable date is the one found
            // above and not an earlier day.
            MinimumDate = SelectedDate;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raised when a property on CalendarViewModel is changed.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        void OnCalendarViewModelPropertyChanged (object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName) {
            // Only the calendar's selection is mirrored; other calendar property changes are
            // ignored.
            case "SelectedDate":
                SelectedDate = CalendarViewModel.SelectedDate;
                break;
            }
        }
        #endregion

        #region Methods

        protected async override Task DoPreviousAsync ()
        {
            _messengerService.Publish (new ClearReviewMessage (this, 1, 2));
            await NavigateTo<TransferToViewModel> (WorkflowViewModel.HintPrevious);
        }

        protected async override Task DoNext()
        {
            // Reassigning the current value reruns the setter so the container's withdrawal date,
            // the calendar's dates, the post date text, progress and command state are all
            // refreshed before moving forward.
            SelectedDate = SelectedDate;
            await NavigateTo <TransferAmountViewModel> (WorkflowViewModel.HintNext);
            // Recomputed after navigation returns, so the command matches the current completion
            // state.
            CompleteUserCommand.Enabled = IsCompleted;
        }

        #endregion
    }
}
