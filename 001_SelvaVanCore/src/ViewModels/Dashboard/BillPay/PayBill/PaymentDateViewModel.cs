namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
	using System;
	using MvvmCross.Core.ViewModels;
	using MvvmCross.Platform.WeakSubscription;
	using System.ComponentModel;
	using System.Threading.Tasks;
	using Models.API.BillPay.BillpayDates;
	using Cheesebaron.MvxPlugins.Settings.Interfaces;
	using Services;

	using Extensions;

	/// <summary>
	/// Represents the payment date page
	/// </summary>
	[Analytics("Bill Pay - Date", "Bill Pay")]
	public class PaymentDateViewModel : BillPayWorkflowViewModel, ILoadableViewModel, IDateSelectionViewModel
	{
		const int StepNumber = 3;

		/// <summary>
		/// Backing field for IsLoading
		/// </summary>
		bool _isLoading;

		/// <summary>
		/// Backing field for SelectedDate
		/// </summary>
		DateTime _selectedDate;

		/// <summary>
		/// Backing field for CalendarViewModel
		/// </summary>
		CalendarViewModel _calendarViewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill.PaymentDateViewModel"/> class.
		/// </summary>
		public PaymentDateViewModel ()
		{
			PostDate = StringServices.LocalizedString( "BillPay_PostDate" );

			// Dates are taken in server time, so "today" matches the server's calendar.
			var currentDate = DateTimeOffset.Now.ToServerTime ();
			_selectedDate = currentDate.Date;
			// Integer division, so the result is truncated. For example, with TotalSteps at 4, 25
			// / 4 gives 6. If TotalSteps is above 25, the result is 0.
			InitialProgress = 25 / ReviewPayBillViewModel.TotalSteps;

			Title = StringServices.LocalizedString( "BillPay_cutoffposting" );
			Header = StringServices.LocalizedString( "BillPay_postingdateheader" );
			Subheader = StringServices.LocalizedString( "BillPay_cutofrsub" );

			// configure the calendar
			var dateInfo = PaymentContainer.Current.DateInfo;
			CalendarViewModel = new CalendarViewModel (dateInfo.IsTodayAvailable, dateInfo.IsCurrentMonthAvailable,
				dateInfo.IsSaturdayAvailable, dateInfo.IsSundayAvailable, dateInfo.Holidays);
			// A weak subscription, so the calendar's handler list does not hold this view model
			// alive.
			CalendarViewModel.WeakSubscribe (CalendarViewModelChanged);

			// Both branches set the posting legend. The delivery legend is added only when
			// processing takes time.
			if (dateInfo.ProcessingDuration == 0) {
				CalendarViewModel.StartLegend = StringServices.LocalizedString("BillPay_postingdate");
			} else {
				CalendarViewModel.StartLegend = StringServices.LocalizedString("BillPay_postingdate");
				CalendarViewModel.EndLegend = StringServices.LocalizedString("BillPay_deliverydate");
			}
		}

		public override async Task Initialize()
		{
			await base.Initialize ();
			BillpayDateInfo dateInfo = PaymentContainer.Current.DateInfo;
			// Next starts enabled only when today can be paid. Otherwise it waits for a date to be
			// selected.
			CompleteUserCommand.Enabled = dateInfo.IsTodayAvailable;
			// Pick the first usable date: today, else four days out, else the first of next month.
			// If none is available, SelectedDate keeps the date set in the constructor.
			// GetNextAvailableDate receives the candidate date and the availability data.
			var currentDate = DateTimeOffset.Now.ToServerTime ().Date;

			// calculate our selected date
			if (dateInfo.IsTodayAvailable)
				SelectedDate = CalendarViewModel.GetNextAvailableDate (currentDate, dateInfo);
			else if (dateInfo.IsCurrentMonthAvailable)
				SelectedDate = CalendarViewModel.GetNextAvailableDate (currentDate.AddDays(4), dateInfo);
			else if (dateInfo.IsNextMonthAvailable)
				SelectedDate = CalendarViewModel.GetNextAvailableDate (currentDate.FirstOfTheMonth ().AddMonths (1), dateInfo);
		}

		/// <summary>
		/// Handles when the calendar view changes
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event Args</param>
		void CalendarViewModelChanged(object sender, PropertyChangedEventArgs e)
		{
			// watch the .SelectedDate property 
			if (e.PropertyName == "SelectedDate")
				SelectedDate = CalendarViewModel.SelectedDate;
		}

		/// <summary>
		/// Gets or sets a value determining if the current page is loading
		/// </summary>
		/// <value>The is loading.</value>
		public bool IsLoading
		{
			get
			{
				return _isLoading;
			}
			set
			{
				// The notification is raised as "ReviewLoadingProgress", not as IsLoading.
				SetProperty (ref _isLoading, value, "ReviewLoadingProgress");
			}
		}

		/// <summary>
		/// Gets or sets the date selected by the user
		/// </summary>
		/// <value>The date of the selected.</value>
		public DateTime SelectedDate
		{
			get
			{
				return _selectedDate;
			}
			set
			{
				// Only the calendar day is stored; any time part is dropped. The change
				// notification is raised under the name "ReviewBillPayDate".
				SetProperty (ref _selectedDate, value.Date, "ReviewBillPayDate");
				// This runs on every set, even when the day is unchanged, so the container is
				// written each time.
				OnSelectedDateChanged ();
			}
		}

		public string PostDate;

		/// <summary>
		/// Gets the calendar view model
		/// </summary>
		/// <value>The calendar view model.</value>
		public CalendarViewModel CalendarViewModel
		{
			get
			{
				return _calendarViewModel;
			}
			set
			{
				SetProperty (ref _calendarViewModel, value, "ReviewBillPayDate");
			}
		}

		/// <summary>
		/// Called when the selected date property changes
		/// </summary>
		protected virtual void OnSelectedDateChanged()
		{
			// PaymentDate is assigned before ExpectedDeliveryDate is read for the prompt.
			PaymentContainer.Current.PaymentDate = _selectedDate;
			CalendarViewModel.ContainerDates = new CalendarViewModel.ContainerDate (_selectedDate, PaymentContainer.Current.ExpectedDeliveryDate);
			// Any chosen date unlocks the next step, even when today was unavailable at load.
			CompleteUserCommand.Enabled = true;
			// Integer division again. With TotalSteps at 4, 26 / 4 gives 6.
			Progress = 26 / ReviewPayBillViewModel.TotalSteps;
		}

		/// <summary>
		/// Moves the workflow back to the payee step
		/// </summary>
		protected override async Task DoPreviousAsync()
		{
			// clear the review from the date row on, keeping the From/To row
			_messengerService.Publish(new ClearReviewMessage (this, 
				(int)ReviewPayBillViewModel.RowType.Date, 
				-1));
			
			// The review flag is cleared by the message above before leaving for the payee step.
			await NavigateTo<PayToViewModel>(WorkflowViewModel.HintPrevious);
		}

		/// <summary>
		/// Moves the workflow on to the amount step
		/// </summary>
		protected override async Task DoNext()
		{
			await NavigateTo<PayAmountViewModel>(WorkflowViewModel.HintNext);
		}
	}
}
