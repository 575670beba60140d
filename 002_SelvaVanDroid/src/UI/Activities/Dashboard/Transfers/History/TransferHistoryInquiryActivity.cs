/*
 * Sets up the transfer inquiry text entry screen. After the base setup, it turns the toolbar into
 * an action bar with a close icon. The view model supplies the hint and character limit for the
 * text field. The field then receives focus, so the user can start typing at once.
 */
using System.Diagnostics;

using Android.App;
using Android.Content.PM;
using Android.Graphics;

using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;

using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Transfers.History
{
    [Activity(Name = "selvavan.droid.activities.dashboard.transfers.history.TransferHistoryInquiryActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.SensorPortrait,
        WindowSoftInputMode = Android.Views.SoftInput.AdjustResize,
        LaunchMode = LaunchMode.SingleTop)]
    public class TransferHistoryInquiryActivity : AldevoActivity<TransferHistoryInquiryViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_history_inquiry;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            // Set after the action bar calls, so the close icon is the one the toolbar ends up
            // showing.
            toolbar.SetNavigationIcon(Resource.Drawable.icon_toolbar_close_blue);

            var editTextView = FindViewById<CharacterLimitEditText>(Resource.Id.history_inquiry_editText);
            editTextView.Hint = ViewModel.TextEntryHint;
            // Reads the view model, which must already be available once base.OnCreate returns.
            editTextView.MaxLength = ViewModel.CharacterLimit;
            editTextView.RequestFocus();
            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);
        }
    }
}
