/*
 * Backs a history filter screen where the user picks a date range and an optional amount range,
 * then checks both with HistoryFilterUtils. The date range can be typed as two short-pattern date
 * strings or set with 30, 60 or 90-day quick commands. Setting either date text reruns
 * DetectDayRange, which matches the pair against the quick ranges, keeps LastSelectedDayRange and
 * the quick commands' Selected flags in step, writes a state to
 * HistoryFilterParameters.Filter.FilterState and re-enables or disables the update command.
 * Initialize builds the commands, and ViewAppeared then loads the fields from the passed filter or
 * resets them.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Models;
using SelvaVan.Core.ViewModels.Utils;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels
{
    public class HistoryFiltersViewModel : BaseViewModel, IHistoryFiltersViewModel
    {
        /// <summary>
        /// Resolved from the Mvx container when the object is built, so IMvxMessenger must be
        /// registered before this view model is created.
        /// </summary>
        protected readonly IMvxMessenger _messengerService = Mvx.Resolve<IMvxMessenger>();

        string _screenTitle;
        public virtual string ScreenTitle
        {
            get
            {
                return _screenTitle;
            }

            set
            {
                SetProperty(ref _screenTitle, value);
            }
        }

        /// <summary>
        /// Carries the filter being edited. Every date text change and every UpdateFilterState call
        /// writes Filter.FilterState, so this and its Filter must be non-null before Initialize or
        /// any date text is set.
        /// </summary>
        BaseHistoryFilterParameters _historyFilterParameters;
        public BaseHistoryFilterParameters HistoryFilterParameters
        {
            get
            {
                return _historyFilterParameters;
            }

            set
            {
                SetProperty(ref _historyFilterParameters, value);
            }
        }

        AsyncUserCommand _updateFilterUserCommand = AsyncUserCommand.Default;
        public AsyncUserCommand UpdateFilterUserCommand
        {
            get
            {
                return _updateFilterUserCommand;
            }

            set
            {
                SetProperty(ref _updateFilterUserCommand, value);
            }
        }

        UserCommand _clearAllFiltersCommand = UserCommand.Default;
        public UserCommand ClearAllFiltersCommand
        {
            get
            {
                return _clearAllFiltersCommand;
            }

            set
            {
                SetProperty(ref _clearAllFiltersCommand, value);
            }
        }

        /// <summary>
        /// Tracks which quick range, if any, matches the current dates. UpdateDayRangeButtonState
        /// mirrors it onto the three commands' Selected flags.
        /// </summary>
        DayRange _lastSelectedDayRange;
        public DayRange LastSelectedDayRange
        {
            get
            {
                return _lastSelectedDayRange;
            }

            set
            {
                SetProperty(ref _lastSelectedDayRange, value);
            }
        }

        /// <summary>
        /// Localized once, when the field is initialized. The ThirtyDaysText, SixtyDaysText,
        /// NinetyDaysText and hint properties below instead return fixed keys.
        /// </summary>
        string _dayRangeHeading = StringServices.LocalizedString("filter_subtitle");
        public string DayRangeHeading
        {
            get
            {
                return _dayRangeHeading;
            }

            set
            {
                SetProperty(ref _dayRangeHeading, value);
            }
        }

        public string ThirtyDaysText
        {
            get
            {
                return "T_filter_last30days";
            }
        }

        UserCommand _last30DaysUserCommand = UserCommand.Default;
        public UserCommand Last30DaysUserCommand
        {
            get
            {
                return _last30DaysUserCommand;
            }

            set
            {
                SetProperty(ref _last30DaysUserCommand, value);
            }
        }

        public string SixtyDaysText
        {
            get
            {
                return "T_filter_last60days";
            }
        }

        UserCommand _last60DaysUserCommand = UserCommand.Default;
        public UserCommand Last60DaysUserCommand
        {
            get
            {
                return _last60DaysUserCommand;
            }

            set
            {
                SetProperty(ref _last60DaysUserCommand, value);
            }
        }

        public string NinetyDaysText
        {
            get
            {
                return "T_filter_last90days";
            }
        }

        UserCommand _last90DaysUserCommand = UserCommand.Default;
        public UserCommand Last90DaysUserCommand
        {
            get
            {
                return _last90DaysUserCommand;
            }

            set
            {
                SetProperty(ref _last90DaysUserCommand, value);
            }
        }

        /// <summary>
        /// Sets From before To, and each setter runs DetectDayRange. If To was empty, the first run
        /// sees no To and clears the selection. The second run sees the new pair and marks THIRTY.
        /// The 60 and 90-day actions below follow the same order.
        /// </summary>
        void Last30DaysUserCommandDoAction()
        {
            DateRangeFromText = HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get30DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
            DateRangeToText = HistoryFilterUtils.FormatDateTimeToString(DateTime.Today, HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
        }

        void Last60DaysUserCommandDoAction()
        {
            DateRangeFromText = HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get60DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
            DateRangeToText = HistoryFilterUtils.FormatDateTimeToString(DateTime.Today, HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
        }

        void Last90DaysUserCommandDoAction()
        {
            DateRangeFromText = HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get90DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
            DateRangeToText = HistoryFilterUtils.FormatDateTimeToString(DateTime.Today, HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
        }

        public string DateRangeHint
        {
            get
            {
                return "T_filter_datehint";
            }
        }

        string _dateRangeFromText = "";
        public string DateRangeFromText 
        {
            get
            {
                return _dateRangeFromText;
            }

            // SetProperty runs first, so DetectDayRange gets the new From together with the
            // current To.
            set
            {
                SetProperty(ref _dateRangeFromText, value);

                DetectDayRange(value, DateRangeToText);
            }
        }

        string _dateRangeToText = "";
        public string DateRangeToText
        {
            get
            {
                return _dateRangeToText;
            }

            // Mirrors the From setter: the new To is paired with the stored From before detection.
            set
            {
                SetProperty(ref _dateRangeToText, value);

                DetectDayRange(DateRangeFromText, value);
            }
        }

        decimal _amountRangeTo;
        public decimal AmountRangeTo
        {
            get
            {
                return _amountRangeTo;
            }

            set
            {
                SetProperty(ref _amountRangeTo, value);
            }
        }

        decimal _amountRangeFrom;
        public decimal AmountRangeFrom
        {
            get
            {
                return _amountRangeFrom;
            }

            set
            {
                SetProperty(ref _amountRangeFrom, value);
            }
        }

        string _amountRangeHeading = StringServices.LocalizedString("T_filter_amountrange");
        public string AmountRangeHeading
        {
            get
            {
                return _amountRangeHeading;
            }

            set
            {
                SetProperty(ref _amountRangeHeading, value);
            }
        }

        public string AmountRangeHint
        {
            get
            {
                return "T_filter_amounthint";
            }
        }

        string _displayAmountRangeFromText = "";
        public string AmountRangeFromText
        {
            get
            {
                return _displayAmountRangeFromText;
            }

            // BuildProcessedAmountValues splits the input into display text, which is always
            // stored, and raw digits. The decimal and the button state change only when the raw
            // text parses. If it doesn't, AmountRangeFrom keeps its previous value.
            set
            {
                string formattedText;
                string rawNumberText;

                HistoryFilterUtils.BuildProcessedAmountValues(value, out formattedText, out rawNumberText);

                SetProperty(ref _displayAmountRangeFromText, formattedText);

                decimal amount;

                if (decimal.TryParse(rawNumberText, out amount))
                {
                    AmountRangeFrom = amount;
                    UpdateFilterButtonState();
                }
            }
        }

        string _displayAmountRangeToText = "";
        public string AmountRangeToText
        {
            get
            {
                return _displayAmountRangeToText;
            }

            // Same flow as AmountRangeFromText, but it feeds AmountRangeTo.
            set
            {
                string formattedText;
                string rawNumberText;
                
                HistoryFilterUtils.BuildProcessedAmountValues(value, out formattedText, out rawNumberText);

                SetProperty(ref _displayAmountRangeToText, formattedText);

                decimal amount;

                if (decimal.TryParse(rawNumberText, out amount))
                {
                    AmountRangeTo = amount;
                    UpdateFilterButtonState();
                }
         
            }
        }

        /// <summary>
        /// Runs before ViewAppeared. ScreenTitle must already be set for Title to pick it up, and
        /// the filter state starts as DEFAULT.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            ClearAllFiltersCommand = new UserCommand(DoClearAllFiltersCommand, StringServices.LocalizedString("page_clear_all_filters_button"));

            // The quick-range commands get a null label. Only the clear and update commands take
            // localized button text.
            Last30DaysUserCommand = new UserCommand(Last30DaysUserCommandDoAction, null);
            Last60DaysUserCommand = new UserCommand(Last60DaysUserCommandDoAction, null);
            Last90DaysUserCommand = new UserCommand(Last90DaysUserCommandDoAction, null);

            UpdateFilterUserCommand = new AsyncUserCommand(DoUpdateFilter, StringServices.LocalizedString("update_filter_button"));

            UpdateFilterState(HistoryFilterState.DEFAULT);

            Title = ScreenTitle;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // With no parameters or filter, the fields fall back to the cleared state.
            if (HistoryFilterParameters != null && HistoryFilterParameters.Filter != null)
            {
                if (HistoryFilterParameters.Filter.HistoryDayRange != null)
                {
                    // Applies the stored quick range first. Any other value, such as NONE, leaves
                    // the dates unchanged at this point.
                    switch (HistoryFilterParameters.Filter.HistoryDayRange)
                    {
                        case DayRange.THIRTY:
                            {
                                Last30DaysUserCommandDoAction();
                                break;
                            }
                        case DayRange.SIXTY:
                            {
                                Last60DaysUserCommandDoAction();
                                break;
                            }
                        case DayRange.NINETY:
                            {
                                Last90DaysUserCommandDoAction();
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }

                // An explicit date range overrides the quick range applied above. When the date
                // range is null, the 30-day range is applied unless the switch selected a 60- or
                // 90-day range.
                if (HistoryFilterParameters.Filter.HistoryDateRange != null)
                {
                    DateRangeFromText = HistoryFilterUtils.FormatDateTimeToString(HistoryFilterParameters.Filter.HistoryDateRange.From, HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
                    DateRangeToText = HistoryFilterUtils.FormatDateTimeToString(HistoryFilterParameters.Filter.HistoryDateRange.To, HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN);
                }
                else if (HistoryFilterParameters.Filter.HistoryDayRange != DayRange.SIXTY
                    && HistoryFilterParameters.Filter.HistoryDayRange != DayRange.NINETY)
                {
                    Last30DaysUserCommandDoAction();
                }

                if (HistoryFilterParameters.Filter.AmountRange != null)
                {
                    Models.Range amountRange = HistoryFilterParameters.Filter.AmountRange;

                    // The format gives two decimals with no grouping, e.g. 12.5 becomes "12.50"
                    // and 1234 becomes "1234.00". Zero or negative amounts show as empty text.
                    // Each assignment goes through the formatting setter.
                    AmountRangeFromText = amountRange.From > 0 ? amountRange.From.ToString("########0.00") : "";

                    AmountRangeToText = amountRange.To > 0 ? amountRange.To.ToString("########0.00") : "";
                }
                else
                {
                    AmountRangeFromText = "";

                    AmountRangeToText = "";
                }
            }
            else
            {
                DoClearAllFiltersCommand();
            }

            // Recomputes the state from the loaded fields. This replaces the ACTIVE that
            // DetectDayRange may have recorded while the dates were being set.
            UpdateFilterState(HistoryFilterState.UNKNOWN);

            UpdateFilterButtonState();
        }

        /// <summary>
        /// Resets the dates to the 90-day range and empties both amounts. The setters make
        /// DetectDayRange mark NINETY as ACTIVE, so DEFAULT is forced afterwards. Reordering these
        /// calls would leave the filter ACTIVE after a clear.
        /// </summary>
        protected void DoClearAllFiltersCommand()
        {
            Last90DaysUserCommandDoAction();

            AmountRangeFromText = "";

            AmountRangeToText = "";

            UpdateFilterState(HistoryFilterState.DEFAULT);

            UpdateFilterButtonState();
        }

        /// <summary>
        /// Checks the amount range first and returns after its alert, so one call shows at most one
        /// alert. The date check runs only when the amounts pass.
        /// </summary>
        public virtual async Task DoUpdateFilter()
        {
            var alert = Mvx.Resolve<IAlertService>();

            if (HistoryFilterUtils.IsAmountRangeValid(AmountRangeFromText, AmountRangeToText) == false)
            {
                alert.Alert("display_alert_title_oops", "display_alert_message_invalid_amount");
                return;
            }

            if (HistoryFilterUtils.IsDateRangeValid(DateRangeFromText, DateRangeToText) == false)
            {
                alert.Alert("display_alert_title_oops", "display_alert_message_invalid_date_range");
            }
        }

        /// <summary>
        /// Acts as a toggle: passing the range already selected gives NONE. DetectDayRange checks
        /// for this first so that a repeated match doesn't deselect the range. Passing NONE always
        /// leaves NONE.
        /// </summary>
        protected void UpdateLastSelected(DayRange dayRange)
        {
            LastSelectedDayRange = (LastSelectedDayRange == dayRange) ? DayRange.NONE : dayRange;
        }

        /// <summary>
        /// Leaves at most one quick command selected. NONE clears all three.
        /// </summary>
        protected void UpdateDayRangeButtonState()
        {
            switch (LastSelectedDayRange)
            {
                case DayRange.THIRTY:
                    Last30DaysUserCommand.Selected = true;
                    Last60DaysUserCommand.Selected = Last90DaysUserCommand.Selected = false;
                    break;
                case DayRange.SIXTY:
                    Last60DaysUserCommand.Selected = true;
                    Last30DaysUserCommand.Selected = Last90DaysUserCommand.Selected = false;
                    break;
                case DayRange.NINETY:
                    Last90DaysUserCommand.Selected = true;
                    Last30DaysUserCommand.Selected = Last60DaysUserCommand.Selected = false;
                    break;
                case DayRange.NONE:
                    Last30DaysUserCommand.Selected = Last60DaysUserCommand.Selected = Last90DaysUserCommand.Selected = false;
                    break;
            }
        }

        /// <summary>
        /// The update command is enabled only when both the date-range check and the amount-range
        /// check pass on the current text fields.
        /// </summary>
        protected void UpdateFilterButtonState()
        {
            bool isAmountGood = HistoryFilterUtils.IsDateRangeValid(DateRangeFromText, DateRangeToText);

            bool isDateGood = HistoryFilterUtils.IsAmountRangeValid(AmountRangeFromText, AmountRangeToText);

            UpdateFilterUserCommand.Enabled = isAmountGood && isDateGood;
        }

        /// <summary>
        /// UNKNOWN means the state is computed here. It is DEFAULT only when both amounts are blank
        /// or "0.00" and both dates parse to today. Otherwise it is ACTIVE. Any other input is
        /// stored as given.
        /// </summary>
        protected void UpdateFilterState(HistoryFilterState filterState)
        {
            if (filterState == HistoryFilterState.UNKNOWN)
            {
                // The amount checks compare the formatted display text, so "0.00" counts as empty,
                // but an amount such as "0.50" makes the filter ACTIVE.
                if ((string.IsNullOrWhiteSpace(AmountRangeFromText) || AmountRangeFromText.Equals("0.00"))
                    && (string.IsNullOrWhiteSpace(AmountRangeToText) || AmountRangeToText.Equals("0.00"))
                    && (HistoryFilterUtils.FormatStringToDateTime(DateRangeFromText).Equals(DateTime.Today) 
                        && (HistoryFilterUtils.FormatStringToDateTime(DateRangeToText).Equals(DateTime.Today))))
                {
                    HistoryFilterParameters.Filter.FilterState = HistoryFilterState.DEFAULT;
                }
                else
                {
                    HistoryFilterParameters.Filter.FilterState = HistoryFilterState.ACTIVE;
                }
            }
            else
            {
                HistoryFilterParameters.Filter.FilterState = filterState;
            }
        }

        /// <summary>
        /// A quick range is recognized only when To parses to today and From equals, as a string,
        /// today minus 30, 60 or 90 days formatted with the short date pattern. A typed From in any
        /// other format won't match. With a blank To, or To not today, the selection is cleared and
        /// the state recomputed.
        /// </summary>
        void DetectDayRange(string fromDate, string toDate)
        {
            if (string.IsNullOrWhiteSpace(toDate) == false && HistoryFilterUtils.FormatStringToDateTime(toDate).Equals(DateTime.Today))
            {
                if (HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get30DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN).Equals(fromDate))
                {
                    // Marks the range and state only on a new match. This keeps
                    // UpdateLastSelected's toggle from turning an already-selected range off when
                    // the setters run twice.
                    if (LastSelectedDayRange != DayRange.THIRTY)
                    {
                        UpdateLastSelected(DayRange.THIRTY);

                        UpdateFilterState(HistoryFilterState.ACTIVE);
                    }
                }
                else if (HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get60DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN).Equals(fromDate))
                {
                    if (LastSelectedDayRange != DayRange.SIXTY)
                    {
                        UpdateLastSelected(DayRange.SIXTY);

                        UpdateFilterState(HistoryFilterState.ACTIVE);
                    }
                }
                else if (HistoryFilterUtils.FormatDateTimeToString(HistoryFilterUtils.Get90DaysAgoDate(DateTime.Today), HistoryFilterUtils.FormatType.SHORT_DATE_PATTERN).Equals(fromDate))
                {
                    if (LastSelectedDayRange != DayRange.NINETY)
                    {
                        UpdateLastSelected(DayRange.NINETY);

                        UpdateFilterState(HistoryFilterState.ACTIVE);
                    }
                }
                else
                {
                    // A From that matches no quick range clears the selection. The state is
                    // recomputed rather than forced, so two dates of today still count as DEFAULT.
                    UpdateLastSelected(DayRange.NONE);

                    UpdateFilterState(HistoryFilterState.UNKNOWN);
                }
            }
            else
            {
                UpdateLastSelected(DayRange.NONE);

                UpdateFilterState(HistoryFilterState.UNKNOWN);
            }

            // Runs after every detection path so the quick-range buttons and the update command
            // reflect the current dates.
            UpdateDayRangeButtonState();

            UpdateFilterButtonState();
        }
    }
}
