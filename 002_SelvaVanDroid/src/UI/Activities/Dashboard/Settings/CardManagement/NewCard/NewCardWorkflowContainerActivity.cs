/*
 * Hosts the new card workflow as a portrait workflow container that resizes for the keyboard and
 * uses its toolbar as the action bar.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.UI.Views;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.NewCard
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/AppTheme",
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.newcard.NewCardWorkflowContainerActivity",
              WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public sealed class NewCardWorkflowContainerActivity
        : WorkflowContainerActivity<NewCardWorkflowContainerViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            // Uses the same toolbar setup as the other card management containers; the layout and
            // window background are left to the base class and theme.
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.x_gold_ico);
        }
    }
}
