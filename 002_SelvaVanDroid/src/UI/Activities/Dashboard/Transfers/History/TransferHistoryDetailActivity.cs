/*
 * Sets up the screen showing one transfer's details. After the base setup it installs the toolbar
 * as an action bar with an Up arrow and no title, then sets the window background. Nothing else is
 * wired here.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;

using SelvaVan.Core.ViewModels.Dashboard.Transfers;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Transfers.History
{
    /// <summary>
    /// SingleTop makes Android reuse an instance already on top of the task instead of opening a
    /// second copy.
    /// </summary>
    [Activity(Name = "selvavan.droid.activities.dashboard.transfers.history.TransferHistoryDetailActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.SensorPortrait,
        LaunchMode = LaunchMode.SingleTop)]
    public class TransferHistoryDetailActivity : AldevoActivity<TransferHistoryDetailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_history_detail;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);
        }

    }

}
