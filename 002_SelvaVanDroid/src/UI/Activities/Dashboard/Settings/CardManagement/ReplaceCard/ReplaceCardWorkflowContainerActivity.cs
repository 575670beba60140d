/*
 * Hosts the card replacement workflow as a portrait workflow container that resizes for the
 * keyboard.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.UI.Views;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/AppTheme",
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.replacecard.ReplaceCardWorkflowContainerActivity",
              WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public sealed class ReplaceCardWorkflowContainerActivity
        : WorkflowContainerActivity<ReplaceCardWorkflowContainerViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // The toolbar becomes the action bar and shows a gold X as the up indicator. No title
            // or window background changes are made here.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.x_gold_ico);
        }
    }
}
