/*
 * Sets up the bill-pay history screen once the base activity has been created. OnCreate first runs
 * the base setup. It then installs the layout's toolbar as the action bar, with an Up arrow and no
 * title, and sets the window background. Finally it adds a section divider decoration to the
 * sectioned list, so the rows under each header are visually separated.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using SelvaVan.Core.ViewModels.Dashboard.BillPay.HistoryV2;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Views;

using MvvmCross.Platform;

namespace SelvaVan.Droid.UI.Activities.Dashboard.BillPay.HistoryV2
{
     [Activity(Name = "selvavan.droid.ui.activities.dashboard.billpay.historyv2.BillPayHistoryActivity",
          Theme = "@style/TransparentStatusBar",
          ScreenOrientation = ScreenOrientation.SensorPortrait,
          WindowSoftInputMode = SoftInput.AdjustResize)]
     public sealed class BillPayHistoryActivity : AldevoActivity<BillPayHistoryViewModel>
     {
          protected override int LayoutResource => Resource.Layout.activity_billpay_history_v2;

          protected override void OnCreate(Bundle bundle)
          {
               base.OnCreate(bundle);

               // SupportActionBar is only available after SetSupportActionBar, so the two calls
               // below depend on this order.
               SetSupportActionBar(FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar));
               SupportActionBar.SetDisplayHomeAsUpEnabled(true);
               SupportActionBar.SetDisplayShowTitleEnabled(false);

               this.SetWindowBackgroundDrawable(Resource.Drawable.launch);
               var sectionRecyclerView = FindViewById<SectionRecyclerView>(Resource.Id.section_recycler_view);
               // The decorator receives the divider drawable and the view id used for section
               // headers.
               sectionRecyclerView.AddItemDecoration(new SectionDividerItemDecoration(this, Resource.Drawable.divider_line,
                    Resource.Id.list_item_section_header));
          }
     }
}
