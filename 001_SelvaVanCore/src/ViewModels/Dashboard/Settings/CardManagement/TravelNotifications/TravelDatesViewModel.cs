/*
 * Runs the date step of a travel notification flow. It owns a calendar view model, listens to its
 * property changes and turns each tapped date into a departure or return date. Initialize has to
 * finish before any date is picked, because it creates the calendar and loads the day limit that
 * the setters use. Both configuration loads run one after the other, and each falls back to a
 * constant when its value is missing. Chosen dates are written into
 * TravelNotificationsContainer.Current as they change, and DateTime.MinValue stands for "not
 * chosen yet" throughout.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Models.API.Configuration;
using PhoneNumber = SelvaVan.Core.Models.API.Configuration.PhoneNumber;
using TravelNotificationConfiguration = SelvaVan.Core.Models.API.Configuration.TravelNotificationConfiguration;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.WeakSubscription;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
    /// <summary>
    /// Workflow step that picks a departure date and then a return date on one calendar, within a
    /// forward limit in days that comes from configuration.
    /// </summary>
    [Analytics("Travel Notifications - Dates", "Travel Notifications")]
    public class TravelDatesViewModel : WorkflowViewModel, IDateSelectionViewModel
    {
        const int ForwardsDatesIncrement = 2;

        /// <summary>
        /// Used only to choose which branch the departure setter takes when it updates the calendar
        /// limits.
        /// </summary>
        readonly IPlatformInfoService _deviceInfo;

        /// <summary>
        /// Number of days after departure that a return date may fall. It holds the default
        /// constant until the configuration load replaces it.
        /// </summary>
        int _maximumAllowableDays;

        bool _isLoading;

        string _customerCare;

        DateTime _minimumDate;

        DateTime _selectedDepartureDate;

        DateTime _selectedReturnDate;

        CalendarViewModel _calendarViewModel;

        public TravelDatesViewModel(IPlatformInfoService service)
            : base()
        {
            // The 4.0 literal forces floating-point division, so the progress is a fraction of the
            // total steps rather than an integer quotient that could truncate to zero.
            InitialProgress = 4.0 / ReviewTravelNotificationsViewModel.TotalSteps;
            Header = StringServices.LocalizedString("What dates will you be traveling?");
            Title = StringServices.LocalizedString("TNs set for specific dates");
            _deviceInfo = service;
        }
        public override string HelpKey
        {
            get { return Constants.Help.PlanTravel; }
        }

        int MaximumAllowableDays
        {
            get { return _maximumAllowableDays; }
            set { _maximumAllowableDays = value; }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        string CustomerCare
        {
            get { return _customerCare; }
            set { _customerCare = value; }
        }

        public override async Task Initialize()
        {
            await base.Initialize().ConfigureAwait(false);
            IsLoading = true;
            CalendarViewModel = new CalendarViewModel(
                true,
                true,
                true,
                true,
                null)
                {
                    DonNotSkipFirstTwoInAnimation = true
            };
            // A weak subscription, so the calendar's event does not keep this view model alive.
            // Every calendar change is routed through calendarViewModel_PropertyChanged.
            CalendarViewModel.WeakSubscribe(calendarViewModel_PropertyChanged);

            // The day limit and phone number must be loaded before the subheader text is built
            // from them below.
            await GetMaxAllowedForwardDays().ConfigureAwait(false);
            await GetCustomerCarePhoneNumber().ConfigureAwait(false);

            // Resets to the sentinel. The setter also writes MinValue into the container's
            // departure date.
            SelectedDepartureDate = DateTime.MinValue;
            MinimumDate = SelectedDepartureDate;
            // Keeps the built-in number when the lookup failed or returned an empty value.
            CustomerCare = string.IsNullOrEmpty(CustomerCare) ? Constants.Aldevo.PhoneNumber : CustomerCare;
            Subheader = StringServices.LocalizedString(string.Format("You can preset up to {0} days (13.6 months) in advance. If your travel source is not listed, click on cancel and call {1}.", MaximumAllowableDays, CustomerCare));
            CalendarViewModel.CustomerCareNumber = CustomerCare;
            IsLoading = false;
        }

        async Task GetMaxAllowedForwardDays()
        {
            MaximumAllowableDays = Constants.Aldevo.MaximumNumberOfDatesForwardTravelNotificationsReachOut;
            // The default is assigned before the call, so a failed load leaves the limit at the
            // default.
            var retrieveMaxAllowDaysResult = await Load.Get().Call<bool, TravelNotificationConfiguration.Response>(Mvx.Resolve<IConfigurationRepository>().GetTravelNotificationMaxAllowedDays, false);
            if (retrieveMaxAllowDaysResult.IsSuccess)
            {
                // An empty configured value also falls back to the default. Otherwise the text is
                // parsed as the day count.
                MaximumAllowableDays = string.IsNullOrEmpty(retrieveMaxAllowDaysResult.Value.TravelNotificationMaxAllowedDays) ? Constants.Aldevo.MaximumNumberOfDatesForwardTravelNotificationsReachOut : Convert.ToInt32(retrieveMaxAllowDaysResult.Value.TravelNotificationMaxAllowedDays);
            }
        }

        async Task GetCustomerCarePhoneNumber()
        {
            var customerCareResult = await Load.Get().Call<bool, PhoneNumber.Response>(Mvx.Resolve<IConfigurationRepository>().GetPhoneNumber, false);
            if (customerCareResult.IsSuccess)
            {
                CustomerCare = customerCareResult.Value.CustomerCare;
            }
        }

        public ICommand CallCustomerCare
        {
            // A new command is built on each read. It dials whatever CustomerCare holds at the
            // moment it runs.
            get { return new MvxCommand(() => Mvx.Resolve<IExternalLinkService>().CallPhoneNumber(CustomerCare)); }
        }

        public DateTime MinimumDate
        {
            get { return _minimumDate; }
            set { SetProperty(ref _minimumDate, value); }
        }

        public DateTime SelectedDepartureDate
        {
            get { return _selectedDepartureDate; }
            set
            {
                SetProperty(ref _selectedDepartureDate, value);
                // The container is updated even when the value is the MinValue reset.
                TravelNotificationsContainer.Current.DepartureDate = value;
                // On this platform the limits are set even for the sentinel, so MaxAllowedDate
                // becomes MinValue plus the day limit.
                if (_deviceInfo.Platform.ToUpper().Equals("PLATFORM"))
                {
                    CalendarViewModel.MaxAllowedDate = SelectedDepartureDate.AddDays(MaximumAllowableDays);
                    // The container was just set to value, so the range starts and ends on the
                    // departure date. For example, departure March 1 gives the range (March 1,
                    // March 1).
                    CalendarViewModel.MaximumSpan = new CalendarViewModel.HorizonRange(TravelNotificationsContainer.Current.DepartureDate, value);
                    return;
                }

                // On other platforms a reset leaves the previous calendar limits in place.
                if (SelectedDepartureDate != DateTime.MinValue)
                {
                    CalendarViewModel.MaxAllowedDate = SelectedDepartureDate.AddDays(MaximumAllowableDays);
                    CalendarViewModel.MaximumSpan = new CalendarViewModel.HorizonRange(TravelNotificationsContainer.Current.DepartureDate, value);
                }
            }
        }

        public DateTime SelectedReturnDate
        {
            get { return _selectedReturnDate; }
            set
            {
                SetProperty(ref _selectedReturnDate, value);
                // A reset to MinValue leaves the container's ReturnDate and the complete command's
                // state as they were.
                if (SelectedReturnDate != DateTime.MinValue)
                {
                    TravelNotificationsContainer.Current.ReturnDate = value;
                    CompleteUserCommand.Enabled = true;
                    // Widens the highlighted span from departure to return. For example, March 1
                    // and March 10 give the range March 1 to March 10.
                    CalendarViewModel.MaximumSpan = new CalendarViewModel.HorizonRange(TravelNotificationsContainer.Current.DepartureDate, value);
                }
            }
        }

        public CalendarViewModel CalendarViewModel
        {
            get { return _calendarViewModel; }
            set { SetProperty(ref _calendarViewModel, value); }
        }

        /// <summary>
        /// Routes calendar changes by property name. Each SelectedDate change is a tap that sets,
        /// moves or completes the date pair.
        /// </summary>
        void calendarViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedDate":
			    {
                    // Both dates are already chosen. A tap after the departure date and within
                    // MaxAllowedDate becomes the new return date. Any other tap is
                    // ignored.
                    if (SelectedDepartureDate != DateTime.MinValue && SelectedReturnDate != DateTime.MinValue)
                    {
                        if(CalendarViewModel.SelectedDate > SelectedDepartureDate && CalendarViewModel.SelectedDate <= CalendarViewModel.MaxAllowedDate)
                        {
                            SelectedReturnDate = CalendarViewModel.SelectedDate;
                        }
                        
                        return;
                    }

                    if (SelectedDepartureDate == DateTime.MinValue)
                    {
                        // First time choosing a date, set departure date.
                        SelectedDepartureDate = CalendarViewModel.SelectedDate;
                        return;
                    }
                    
                    // Reached only when a departure is set and no return is set yet. A tap on or
                    // before the departure, or past MaxAllowedDate, restarts with that tap as the
                    // new departure.
                    if (SelectedReturnDate == DateTime.MinValue)
                    {
                        if (CalendarViewModel.SelectedDate <= SelectedDepartureDate || CalendarViewModel.SelectedDate > CalendarViewModel.MaxAllowedDate)
                        {
                            SelectedDepartureDate = CalendarViewModel.SelectedDate;
                            return;
                        }
                    }

                    // Second time choosing a date, set return date.
                    if (CalendarViewModel.SelectedDate <= SelectedDepartureDate || CalendarViewModel.SelectedDate > CalendarViewModel.MaxAllowedDate)
                    {
                        SelectedDepartureDate = CalendarViewModel.SelectedDate;
                        return;
                    }

                    // A tap strictly after the departure and within the limit becomes the return.
                    // For example, departure March 1 with a limit of 400 days and a tap on March
                    // 10 sets the return to March 10 and enables the complete command.
                    SelectedReturnDate = CalendarViewModel.SelectedDate;
                    break;
			    }

                case "DidFirstDateAnimation":
                    {
                        // The complete command is enabled once the calendar reports its first
                        // animation, even before a return date is chosen.
                        CompleteUserCommand.Enabled = true;
                        break;
                    }

                case "DepartureDate":
                    {
                        // Clearing only the departure leaves any return date set, so the next tap
                        // takes the first-selection branch and sets a new departure.
                        SelectedDepartureDate = DateTime.MinValue;
                        break;
                    }
                    
                case "ReturnDate":
                    {
                        SelectedReturnDate = DateTime.MinValue;
                        break;
                    }
            }
        }

        protected override async Task DoPreviousAsync()
        {
            // The clear message is published before navigating back to the card list.
            _messengerService.Publish<ClearReviewMessage>(new ClearReviewMessage(this, 1, 2));
            await _navigationService.Navigate<MyCardsViewModel>();
        }

        protected override async Task DoNext()
        {
            // The container is filled only after navigation completes. Only sentinel values are
            // overwritten, so dates already written by the setters are kept.
            await NavigateTo<TravelDestinationsViewModel>(HintNext);

            if (TravelNotificationsContainer.Current.DepartureDate == DateTime.MinValue)
            {
                TravelNotificationsContainer.Current.DepartureDate = SelectedDepartureDate;
            }

            if (TravelNotificationsContainer.Current.ReturnDate == DateTime.MinValue)
            {
                TravelNotificationsContainer.Current.ReturnDate = SelectedReturnDate;
            }
            CompleteUserCommand.Enabled = true;
        }
    }
}
