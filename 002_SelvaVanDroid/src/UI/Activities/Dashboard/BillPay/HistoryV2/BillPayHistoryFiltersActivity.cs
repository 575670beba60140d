/*
 * Shows the bill-pay history filter form for any HistoryFiltersViewModel subtype. The two date
 * fields open a date picker instead of the keyboard. The picker fragment remembers which field
 * opened it, and when a date is picked it calls back into the activity. The activity then writes
 * the formatted text into the matching view model property. The amount fields keep the caret at
 * the end of their text.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using Java.Util;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platform.Exceptions;
using Android.Support.V4.App;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
    /// <summary>
    /// Concrete subclasses supply their own Activity attributes and their own view model type.
    /// </summary>
    [Activity(Label = "BillPayHistoryFiltersActivity")]
    public class BillPayHistoryFiltersActivity<FiltersViewModel> 
        : AldevoActivity<FiltersViewModel>, ICalendarDialog where FiltersViewModel : HistoryFiltersViewModel
    {
        protected override int LayoutResource => Resource.Layout.payment_history_filters_layout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetNavigationIcon(Resource.Drawable.x_gold_ico);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.splash);

            var dateRangeFrom = FindViewById<EditText>(Resource.Id.date_range_from_text);
            var dateRangeTo = FindViewById<EditText>(Resource.Id.date_range_to_text);

            // The fields are not focusable, so a tap raises Click and opens the date picker
            // instead of placing a cursor and showing the keyboard.
            dateRangeFrom.Focusable = false;
            dateRangeTo.Focusable = false;

            dateRangeFrom.Click += DateFragDialogClick;
            dateRangeTo.Click += DateFragDialogClick;

            var _fromAmountEditText = FindViewById<EditText>(Resource.Id.item_my_amount_range_from_text);
            var _toAmountEditText = FindViewById<EditText>(Resource.Id.item_my_amount_range_to_text);

            // After every text change, whether from typing or otherwise, the caret is moved past
            // the last character.
            _fromAmountEditText.TextChanged += (a, b) =>
            {
                _fromAmountEditText.SetSelection(_fromAmountEditText.Text.Length);
            };
            _toAmountEditText.TextChanged += (a, b) =>
            {
                _toAmountEditText.SetSelection(_toAmountEditText.Text.Length);
            };
        }

        void DateFragDialogClick(object sender, EventArgs e)
        {
            // One handler serves both date fields; the sender's view id tells them apart later.
            var simpleDialog = new DatePickerDialogFragment();
            simpleDialog.Show(SupportFragmentManager, "calendar");
            // Set after Show, which only queues the fragment transaction, so it lands before
            // OnCreateDialog or OnDateSet can run. The id is kept in the fragment's saved state,
            // so a fragment recreated after a configuration change still has it.
            simpleDialog.SenderViewId = ((View)sender).Id;
        }

        /// <summary>
        /// Nested picker dialog that reports its result only through the hosting activity's
        /// ICalendarDialog implementation.
        /// </summary>
        public sealed class DatePickerDialogFragment
            : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener
        {
            public int SenderViewId { get; set; }

            const string SenderViewIdKey = "sender_view_id";

            public override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                if (savedInstanceState != null)
                {
                    // Restores the id saved in OnSaveInstanceState; the current value is the
                    // fallback if the key is missing.
                    SenderViewId = savedInstanceState.GetInt(SenderViewIdKey, SenderViewId);
                }
            }

            public override void OnSaveInstanceState(Bundle outState)
            {
                base.OnSaveInstanceState(outState);
                outState.PutInt(SenderViewIdKey, SenderViewId);
            }


            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                // The picker opens on today's date, read from the device's default calendar.
                var c = Java.Util.Calendar.Instance;
                var year = c.Get(Java.Util.CalendarField.Year);
                var month = c.Get(Java.Util.CalendarField.Month);
                var day = c.Get(Java.Util.CalendarField.DayOfMonth);

                return new DatePickerDialog(Activity, this, year, month, day);
            }

            public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
            {
                if (Activity is ICalendarDialog helper)
                {
                    // The picker's month is zero-based, so January arrives as 0 and becomes 1
                    // here. If the host activity does not implement ICalendarDialog, the date is
                    // dropped.
                    helper.SetFromToDate(SenderViewId, year, month + 1, dayOfMonth);
                }
            }
        }

        public void SetFromToDate(int viewId, int year, int month, int dayOfMonth)
        {
            // Formats the date as month/day/year with no zero padding, so month 3 and day 7
            // produce 3/7/ followed by the four-digit year.
            var text = $"{month}/{dayOfMonth}/{year}";
            switch (viewId)
            {
                case Resource.Id.date_range_from_text:
                    ViewModel.DateRangeFromText = text;
                    break;
                case Resource.Id.date_range_to_text:
                    ViewModel.DateRangeToText = text;
                    break;
                // Any id other than the two date fields throws MvxException.
                default:
                    throw new MvxException("Did not recognize the sender view id");
            }
        }


    }
}
