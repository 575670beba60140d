/*
 * Shows a check image full screen, bound to CheckImageViewModel, with handheld orientation
 * following the sensor instead of the base default. A close view ends the activity through
 * ActivityCompat.FinishAfterTransition, so a configured return transition can play. The click
 * handler attached in OnCreate is detached in OnDestroy.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Extensions;
using MvvmCross.Droid.Support.V7.AppCompat;
using SelvaVan.Core.ViewModels.Table;
using Android.Widget;
using MvvmCross.Plugins.Visibility;
using SelvaVan.Core.ViewModels.Dashboard;
using Android.Support.V4.View;
using Android.Util;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Support.V4.App;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
    [Activity(
        Theme = "@style/AppTheme",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.deposit.CheckImageActivity"
    )]
    public class CheckImageActivity : AldevoActivity<CheckImageViewModel>
    {
        protected override int LayoutResource => Resource.Layout.CheckImageActivity;
        protected override ScreenOrientation HandheldOrientation => ScreenOrientation.Sensor;

        View _close;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // _close is assigned only here, so OnDestroy relies on OnCreate having run first.
            _close = FindViewById(Resource.Id.close);
            _close.Click += OnCloseClick;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Detaching the handler removes the view's reference to this activity's method.
            _close.Click -= OnCloseClick;
        }

        void OnCloseClick(object sender, System.EventArgs args)
        {
            ActivityCompat.FinishAfterTransition(this);
        }
    }
}
