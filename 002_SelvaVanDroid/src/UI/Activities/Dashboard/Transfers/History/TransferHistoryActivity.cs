/*
 * Sets up the transfer history list screen. The base setup runs first. OnCreate then turns the
 * toolbar into an action bar with Up navigation and no title, sets the window background, and adds
 * section dividers to the sectioned list.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;

using SelvaVan.Core.ViewModels.Dashboard.Transfers.History;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Views;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Transfers.History
{
    /// <summary>
    /// SingleTop makes Android reuse an instance that is already at the top of the task rather than
    /// stacking a duplicate.
    /// </summary>
    [Activity(Name = "selvavan.droid.activities.dashboard.transfers.history.TransferHistoryActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.SensorPortrait,
        LaunchMode = LaunchMode.SingleTop)]
    public class TransferHistoryActivity : AldevoActivity<TransferHistoryViewModel>
    {
        protected override int LayoutResource => Resource.Layout.activity_history;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            // Must precede the SupportActionBar calls, which act on the toolbar registered here.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);

            this.SetWindowBackgroundDrawable(Resource.Drawable.launch);

            var sectionRecyclerView = FindViewById<SectionRecyclerView>(Resource.Id.section_recycler_view);
            sectionRecyclerView.AddItemDecoration(new SectionDividerItemDecoration(
                this, Resource.Drawable.divider_line, Resource.Id.list_item_section_header));
        }
    }
}
