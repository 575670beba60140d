/*
 * Backs a transaction filter screen with a date segment (30, 60 or 90 days), a check number range
 * and an amount range. Prepare stores the incoming parameters, Initialize builds the commands, and
 * ViewAppeared either restores each field from the stored filter or clears them all when there is
 * none. Every edit to a range text runs validation again to enable or disable the update command.
 * The day segments act as toggles kept in step with LastSelectedDayRange. When update is tapped,
 * the ranges are checked again, a TransactionFilterUpdatedMessage carrying the new
 * TransactionFilter goes out through the MvvmCross messenger, and the view model closes.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Models;
using Range = SelvaVan.Core.Models.Range;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Utils;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard
{
	/// <summary>
	/// Receives FilterTransactionsParameters through IMvxViewModel&lt;T&gt;, so MvvmCross calls
	/// Prepare before Initialize and ViewAppeared.
	/// </summary>
	public class FilterTransactionsViewModel : LoadableViewModel, IMvxViewModel<FilterTransactionsParameters>
	{
		/// <summary>
		/// Resolved from the MvvmCross container when the instance is constructed, so IMvxMessenger
		/// must be registered before this view model is created.
		/// </summary>
		protected readonly IMvxMessenger _messengerService = Mvx.Resolve<IMvxMessenger>();

		/// <summary>
		/// Used only as the extra value sent with the screen name in Resume.
		/// </summary>
		private string _productName;

		/// <summary>
		/// Published by ApplyFilter with this view model as the sender; Filter is filled in by an
		/// object initializer rather than by the constructor.
		/// </summary>
		public sealed class TransactionFilterUpdatedMessage : MvxMessage
		{
			public TransactionFilter Filter;

			public TransactionFilterUpdatedMessage(object sender) : base(sender) { }
		}

		/// <summary>
		/// Holds what Prepare received. It stays null when Prepare got null or was never called,
		/// which makes ViewAppeared clear every field.
		/// </summary>
		private FilterTransactionsParameters _filterParameters;
		public FilterTransactionsParameters FilterParameters
		{
			get => _filterParameters;
		    set => SetProperty(ref _filterParameters, value);
		}

	    /// <summary>
	    /// The chosen date segment, where NONE means no day limit is selected. ApplyFilter
	    /// publishes it as HistoryDayRange.
	    /// </summary>
	    private DayRange _lastSelectedDayRange;
	    public DayRange LastSelectedDayRange
	    {
	        get => _lastSelectedDayRange;
            set => SetProperty(ref _lastSelectedDayRange, value);
	    }
        
	    private string _dateRangeHeading = StringServices.LocalizedString("FILTER_DATE_RANGE");
        public string DateRangeHeading
	    {
	        get => _dateRangeHeading;
            set => SetProperty(ref _dateRangeHeading, value);
	    }

	    private string _checkNumberRangeHeading = StringServices.LocalizedString("FILTER_CHECK_NUMBER_RANGE");
        public string CheckNumberRangeHeading
	    {
	        get => _checkNumberRangeHeading;
            set => SetProperty(ref _checkNumberRangeHeading, value);
	    }

	    public string CheckNumberRangePlaceholder => StringServices.LocalizedString("FILTER_CHECK_NUMBER_RANGE_RANGE_PLACEHOLDER");

        /// <summary>
        /// Starts as empty text, the same value ClearAllFilters restores.
        /// </summary>
        private string _checkNumberRangeFromText = "";
        public string CheckNumberRangeFromText
	    {
	        get => _checkNumberRangeFromText;
	        set
	        {
	            // Validity depends on both ends of the range, so a change to either end re-checks
	            // the update command.
	            SetProperty(ref _checkNumberRangeFromText, value);
	            RefreshFilterUserCommand();
	        }
	    }

	    private string _checkNumberRangeToText = "";
        public string CheckNumberRangeToText
	    {
	        get => _checkNumberRangeToText;
	        set
	        {
	            SetProperty(ref _checkNumberRangeToText, value);
                RefreshFilterUserCommand();
            }
	    }

	    private string _amountRangeHeading = StringServices.LocalizedString("FILTER_AMOUNT_RANGE");
        public string AmountRangeHeading
	    {
	        get => _amountRangeHeading;
            set => SetProperty(ref _amountRangeHeading, value);
	    }

	    /// <summary>
	    /// Parsed from the amount text by its setter. Validation reads the text, while ApplyFilter
	    /// publishes these decimals.
	    /// </summary>
	    private decimal _amountRangeFrom;
	    public decimal AmountRangeFrom
	    {
	        get => _amountRangeFrom;
            set => SetProperty(ref _amountRangeFrom, value);
	    }

	    private decimal _amountRangeTo;
	    public decimal AmountRangeTo
	    {
	        get => _amountRangeTo;
            set => SetProperty(ref _amountRangeTo, value);
	    }

        /// <summary>
        /// Stays null until ViewAppeared or ClearAllFilters assigns it through the setter below.
        /// </summary>
        private string _amountRangeFromText;
        public string AmountRangeFromText
	    {
	        get => _amountRangeFromText;
	        set
	        {
	            // The field keeps the formatted text rather than the raw input. The decimal is
	            // parsed from the raw number text, so the two can differ in form but stay in step.
	            HistoryFilterUtils.BuildProcessedAmountValues(value, out var formattedText, out var rawNumberText);
                SetProperty(ref _amountRangeFromText, formattedText);
                AmountRangeFrom = HistoryFilterUtils.FormatStringAsDecimal(rawNumberText);
                RefreshFilterUserCommand();
	        }
	    }
        
        private string _amountRangeToText;
        public string AmountRangeToText
	    {
	        get => _amountRangeToText;
	        set
	        {
	            // Same steps as AmountRangeFromText: store the formatted text, parse the raw text
	            // into AmountRangeTo, then validate again.
	            HistoryFilterUtils.BuildProcessedAmountValues(value, out var formattedText, out var rawNumberText);
                SetProperty(ref _amountRangeToText, formattedText);
                AmountRangeTo = HistoryFilterUtils.FormatStringAsDecimal(rawNumberText);
                RefreshFilterUserCommand();
	        }
	    }

	    public string ThirtyDaysText => StringServices.LocalizedString("HISTORY_SEGMENT_CONTROL_30_DAYS");

        /// <summary>
        /// Holds UserCommand.Default until Initialize replaces it, so the property has a value
        /// before then.
        /// </summary>
        private UserCommand _last30DaysUserCommand = UserCommand.Default;
        public UserCommand Last30DaysUserCommand
	    {
	        get => _last30DaysUserCommand;
            set => SetProperty(ref _last30DaysUserCommand, value);
	    }

	    public string SixtyDaysText => StringServices.LocalizedString("HISTORY_SEGMENT_CONTROL_60_DAYS");
       
        private UserCommand _last60DaysUserCommand = UserCommand.Default;
        public UserCommand Last60DaysUserCommand
	    {
	        get => _last60DaysUserCommand;
            set => SetProperty(ref _last60DaysUserCommand, value);
	    }

	    public string NinetyDaysText => StringServices.LocalizedString("HISTORY_SEGMENT_CONTROL_90_DAYS");

        private UserCommand _last90DaysUserCommand = UserCommand.Default;
        public UserCommand Last90DaysUserCommand
	    {
	        get => _last90DaysUserCommand;
            set => SetProperty(ref _last90DaysUserCommand, value);
	    }

	    private UserCommand _updateFilterUserCommand = UserCommand.Default;
	    public UserCommand UpdateFilterUserCommand
	    {
	        get => _updateFilterUserCommand;
	        set => SetProperty(ref _updateFilterUserCommand, value);
	    }

	    private UserCommand _clearAllFiltersCommand = UserCommand.Default;
	    public UserCommand ClearAllFiltersCommand
	    {
	        get => _clearAllFiltersCommand;
	        set => SetProperty(ref _clearAllFiltersCommand, value);
	    }

        /// <summary>
        /// A null argument returns early and leaves FilterParameters unset. A null or empty product
        /// name is stored as empty text.
        /// </summary>
        public void Prepare(FilterTransactionsParameters parameters)
        {
            if (parameters == null)
                return;

            FilterParameters = parameters;
            _productName = string.IsNullOrEmpty(parameters.ProductName) ? "" : parameters.ProductName;
        }

	    public override async Task Initialize()
	    {
	        await base.Initialize();

	        // The three day commands get no text and share the same toggle path. The update
	        // command is async because ApplyFilter awaits Close.
	        Last30DaysUserCommand = new UserCommand
	            (() => FilterLast30Days(), null, true, false);
	        Last60DaysUserCommand = new UserCommand
	            (() => FilterLast60Days(), null, true, false);
	        Last90DaysUserCommand = new UserCommand
	            (() => FilterLast90Days(), null, true, false);
	        UpdateFilterUserCommand = new AsyncUserCommand
	            (() => ApplyFilter(), StringServices.LocalizedString("BUTTON_UPDATE"), true, false);
	        Title = StringServices.LocalizedString("BUTTON_FILTER");
	        ClearAllFiltersCommand = new UserCommand
	            (() => ClearAllFilters(), StringServices.LocalizedString("BUTTON_CLEAR_FILTERS"), true, false);
	    }

        public override void ViewAppeared()
	    {
	        base.ViewAppeared();
	        // The `is var` patterns only bind names. The real checks are the two null tests, and
	        // the stored day range is used as is.
	        if (FilterParameters is var parameters && parameters != null
	            && parameters.Filter is var filter && filter != null
	            && parameters.Filter.HistoryDayRange is var dayRange)
	        {
	            // The FilterLastNDays helpers go through the toggle in SetLastSelectedDayRange, so
	            // the range is reset first and the restored segment is selected rather than
	            // cleared when the view appears again.
	            LastSelectedDayRange = DayRange.NONE;
	            switch (dayRange)
	            {
                    case DayRange.THIRTY:
                        FilterLast30Days();
	                    break;
                    case DayRange.SIXTY:
                        FilterLast60Days();
                        break;
                    case DayRange.NINETY:
                        FilterLast90Days();
                        break;
                    // Covers NONE or any other value. The range is already NONE, so this leaves
                    // every segment deselected.
                    default:
                        SetLastSelectedDayRange(DayRange.NONE);
                        SetLastSelectedDaySegment();
                        break;
	            }
                if (FilterParameters.Filter.CheckNumRange != null)
                {
                    // The casts to int drop any fraction, so the stored range shows as whole check
                    // numbers in the text boxes.
                    CheckNumberRangeFromText = $"{(int)FilterParameters.Filter.CheckNumRange.From}" ?? "";
                    CheckNumberRangeToText = $"{(int)FilterParameters.Filter.CheckNumRange.To}" ?? "";
                }
                else
                {
                    CheckNumberRangeFromText = "";
                    CheckNumberRangeToText = "";
                }
                if (FilterParameters.Filter.AmountRange != null)
	            {
	                // Formats with group separators and two decimals; for example, 1234.5 becomes
	                // "1,234.50" under a culture using commas and dots. The setter then processes
	                // this text again and parses AmountRangeFrom from it.
	                AmountRangeFromText = FilterParameters.Filter.AmountRange.From.ToString("#,0.00");
                    AmountRangeToText = FilterParameters.Filter.AmountRange.To.ToString("#,0.00");
	            }
	            else
	            {
	                // With no stored amount range, both ends fall back to the same "0.00" text
	                // that ClearAllFilters uses.
	                AmountRangeFromText = "0.00";
	                AmountRangeToText = "0.00";
	            }
	        }
	        else
	        {
	            // No parameters or no stored filter, so the form starts blank.
	            ClearAllFilters();
	        }
            // Validates once more after every field is restored, so the update command's enabled
            // state matches the final values.
            RefreshFilterUserCommand();
        }

	    public override void Resume()
	    {
	        base.Resume();
	        // Sends the screen name on every resume, along with the product name from Prepare or
	        // an empty string.
	        _analyticsService.SendScreenName("Filter Transactions", _productName);
	    }

	    /// <summary>
	    /// Each segment handler toggles the range first and then syncs all three Selected flags;
	    /// the segment step reads the range, so the two calls must stay in that order.
	    /// </summary>
	    private void FilterLast30Days()
	    {
	        SetLastSelectedDayRange(DayRange.THIRTY);
	        SetLastSelectedDaySegment();
	    }

	    private void FilterLast60Days()
	    {
	        SetLastSelectedDayRange(DayRange.SIXTY);
	        SetLastSelectedDaySegment();
	    }

	    private void FilterLast90Days()
	    {
	        SetLastSelectedDayRange(DayRange.NINETY);
	        SetLastSelectedDaySegment();
	    }

	    private void SetLastSelectedDayRange(DayRange chosenDayRange)
	    {
	        // Acts as a toggle: choosing the range already selected clears it to NONE, so
	        // tapping a selected segment a second time deselects it. Passing NONE always
	        // leaves NONE.
	        LastSelectedDayRange = LastSelectedDayRange == chosenDayRange 
	            ? DayRange.NONE 
	            : chosenDayRange;
	    }

	    /// <summary>
	    /// Keeps exactly one segment selected to match LastSelectedDayRange, or none when it is
	    /// NONE. Call this after every change to the range.
	    /// </summary>
	    private void SetLastSelectedDaySegment()
	    {
	        // For example, SIXTY sets only the 60-day command's Selected flag to true, while NONE
	        // falls to the default case and clears all three.
	        switch (LastSelectedDayRange)
	        {
	            case DayRange.THIRTY:
	                Last30DaysUserCommand.Selected = true;
	                Last60DaysUserCommand.Selected = false;
	                Last90DaysUserCommand.Selected = false;
	                break;
	            case DayRange.SIXTY:
	                Last30DaysUserCommand.Selected = false;
	                Last60DaysUserCommand.Selected = true;
	                Last90DaysUserCommand.Selected = false;
	                break;
	            case DayRange.NINETY:
	                Last30DaysUserCommand.Selected = false;
	                Last60DaysUserCommand.Selected = false;
	                Last90DaysUserCommand.Selected = true;
	                break;
	            default:
	                Last30DaysUserCommand.Selected = false;
	                Last60DaysUserCommand.Selected = false;
	                Last90DaysUserCommand.Selected = false;
                    break;
	        }
        }

	    private void ClearAllFilters()
	    {
	        // Passing NONE always gives NONE whatever range was selected, so this clears the
	        // segment choice rather than toggling it.
	        SetLastSelectedDayRange(DayRange.NONE);
	        SetLastSelectedDaySegment();
	        // Each of these setters runs RefreshFilterUserCommand again, so the update command
	        // ends enabled or disabled according to the cleared values.
	        CheckNumberRangeFromText = "";
	        CheckNumberRangeToText = "";
	        AmountRangeFromText = "0.00";
	        AmountRangeToText = "0.00";
	    }

	    private async Task ApplyFilter()
	    {
	        // Resolved from the MvvmCross container on each tap.
	        var alertService = Mvx.Resolve<IAlertService>();

	        // The amount range is checked first, so when both ranges are invalid only the amount
	        // alert is shown and nothing is published.
	        if (!HistoryFilterUtils.IsAmountRangeValid(AmountRangeFromText, AmountRangeToText))
	        {
	            alertService.Alert("Invalid Amount", "Maximum amount must be greater than minimum amount", false);
            }
	        else if (!HistoryFilterUtils.IsCheckNumberRangeValid(CheckNumberRangeFromText, CheckNumberRangeToText))
	        {
                alertService.Alert("Invalid Check Range", "Check number range can only contain integers and Maximum check number value must be greater than minimum check number value", false);
            }
	        else
	        {
	            // Subscribers get the filter through the messenger. AmountRange is always set, so
	            // a cleared form sends a range from 0 to 0, while the check range comes from
	            // GetCheckRangeOrDefault.
	            _messengerService.Publish(new TransactionFilterUpdatedMessage(this)
	            {
	                Filter = new TransactionFilter
	                {
	                    CheckNumRange = HistoryFilterUtils.GetCheckRangeOrDefault(CheckNumberRangeFromText, CheckNumberRangeToText),
                        AmountRange = new Range(AmountRangeFrom, AmountRangeTo),
                        HistoryDayRange = LastSelectedDayRange
                    }
	            });
	            // Closes only after publishing. A failed check leaves the screen open so the
	            // values can be corrected.
	            await Close();
	        }
	    }

        /// <summary>
        /// Runs the same two validators on the same texts as ApplyFilter, so the update command is
        /// enabled only when ApplyFilter would publish.
        /// </summary>
        private void RefreshFilterUserCommand()
        {
            var isValidAmountRange = HistoryFilterUtils.IsAmountRangeValid(AmountRangeFromText, AmountRangeToText);
            var isValidCheckNumberRange = HistoryFilterUtils.IsCheckNumberRangeValid(CheckNumberRangeFromText, CheckNumberRangeToText);
            UpdateFilterUserCommand.Enabled = isValidAmountRange && isValidCheckNumberRange;
        }
	}
}
