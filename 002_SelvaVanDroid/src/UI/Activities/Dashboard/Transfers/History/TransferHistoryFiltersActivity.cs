/*
 * Lets the user enter transfer history filters: a date range picked from a calendar dialog, and an
 * amount range typed in. Tapping either date field opens a date picker fragment that records which
 * field was tapped. When a date is chosen, the fragment calls back into the activity. The activity
 * writes the formatted date into the matching view-model property. The amount fields only get
 * cursor handling.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;

using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Transfers.History
{
    [Activity(Name = "selvavan.droid.activities.dashboard.transfers.history.TransferHistoryFiltersActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.SensorPortrait,
        WindowSoftInputMode = SoftInput.AdjustResize,
        LaunchMode = LaunchMode.SingleTop)]

    public class TransferHistoryFiltersActivity : AldevoActivity<TransferHistoryFiltersViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_history_filters;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetNavigationIcon(Resource.Drawable.icon_toolbar_close_blue);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);

            var fromRangeEditText = FindViewById<EditText>(Resource.Id.date_range_from_textview);
            var toRangeEditText = FindViewById<EditText>(Resource.Id.date_range_to_textview);
            // Making the date fields unfocusable stops the keyboard from opening, so a tap only
            // raises the Click handler that shows the picker.
            fromRangeEditText.Focusable = false;
            toRangeEditText.Focusable = false;
            fromRangeEditText.Click += DateFragDialogClick;
            toRangeEditText.Click += DateFragDialogClick;

            var _fromAmountEditText = FindViewById<EditText>(Resource.Id.amount_from_edittext);
            var _toAmountEditText = FindViewById<EditText>(Resource.Id.amount_to_edittext);
            // Every text change moves the cursor to the end, so edits always continue after the
            // last character.
            _fromAmountEditText.TextChanged += (a, b) =>
            {
                _fromAmountEditText.SetSelection(_fromAmountEditText.Text.Length);
            };
            _toAmountEditText.TextChanged += (a, b) =>
            {
                _toAmountEditText.SetSelection(_toAmountEditText.Text.Length);
            };
        }

        /// <summary>
        /// Both date fields share this handler, and the sender's view id tells SetFromToDate which
        /// field to fill later.
        /// </summary>
        private void DateFragDialogClick(object sender, EventArgs e)
        {
            DatePickerDialogFragment dateFragDialog = new DatePickerDialogFragment();
            dateFragDialog.Show(SupportFragmentManager, "calendar");
            // Assigned right after Show; the id is only read in OnDateSet, once the user picks a
            // date.
            dateFragDialog.SenderViewId = ((View)sender).Id;
        }

        /// <summary>
        /// Receives a 1-based month and builds an unpadded month/day/year string. For example,
        /// month 1, day 9 becomes "1/9/" followed by the year. Any view id other than the two date
        /// fields throws.
        /// </summary>
        private void SetFromToDate(int viewId, int year, int month, int dayOfMonth)
        {
            var date = $"{month}/{dayOfMonth}/{year}";
            switch (viewId)
            {
                case Resource.Id.date_range_from_textview:
                    ViewModel.DateRangeFromText = date;
                    break;
                case Resource.Id.date_range_to_textview:
                    ViewModel.DateRangeToText = date;
                    break;
                default:
                    throw new MvvmCross.Platform.Exceptions.MvxException("Did not recognize the sender view id");
            }
        }

        /// <summary>
        /// Shows a calendar dialog preset to today. It keeps the id of the field that opened it
        /// across recreation, so the chosen date lands in the right field.
        /// </summary>
        public sealed class DatePickerDialogFragment
            : Android.Support.V4.App.DialogFragment, DatePickerDialog.IOnDateSetListener
        {
            public int SenderViewId { get; set; }

            public override void OnSaveInstanceState(Bundle outState)
            {
                base.OnSaveInstanceState(outState);
                // Saving the id lets OnCreateDialog restore it when the fragment is recreated from
                // saved state.
                outState.PutInt("sender_view_id", SenderViewId);
            }

            public override Dialog OnCreateDialog(Bundle savedInstanceState)
            {
                if (savedInstanceState != null)
                    SenderViewId = savedInstanceState.GetInt("sender_view_id", SenderViewId);
                var calendar = Java.Util.Calendar.Instance;
                var year = calendar.Get(Java.Util.CalendarField.Year);
                var month = calendar.Get(Java.Util.CalendarField.Month);
                var day = calendar.Get(Java.Util.CalendarField.DayOfMonth);

                return new DatePickerDialog(Activity, this, year, month, day);
            }

            public void OnDateSet(DatePicker view, int year, int month, int dayOfMonth)
            {
                var activity = Activity as TransferHistoryFiltersActivity;
                // DatePicker months are zero-based, so 1 is added. The null-conditional skips the
                // update if the fragment is not attached to this activity type.
                activity?.SetFromToDate(SenderViewId, year, (month + 1), dayOfMonth);
            }
        }
    }
}
