/*
 * Hosts the card activation workflow as a workflow container for ActivateCardWorkflowViewModel,
 * which fragments such as the card number step target for presentation. It inflates its own
 * container layout and turns the layout's toolbar into the action bar, with a gold X as the up
 * indicator. It also sets the splash drawable as window background.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate;
using SelvaVan.Droid.Activities;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views;
using MvvmCross.Binding.Droid;
using Android.Content;
using Java.Lang;
using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Droid.Views;

namespace SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ActivateCard
{
    [Activity(Theme = "@style/TransparentStatusBar",
              ScreenOrientation = ScreenOrientation.Portrait,
              WindowSoftInputMode = SoftInput.AdjustResize,
              Name = "selvavan.droid.activities.dashboard.settings.cardmanagement.activatecard.ActivateCardWorkflowActivity")]
    public sealed class ActivateCardWorkflowActivity
        : WorkflowContainerActivity<ActivateCardWorkflowViewModel>
    {
        #region Protected Methods

        /// <summary>
        /// Unlike the other card management containers shown here, this one overrides the layout.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.more_settings_card_management_activate_card_container_layout;

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Replaces the image of the up arrow; the title is left as it is.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.x_gold_ico);
            this.SetWindowBackgroundDrawable(Resource.Drawable.splash);
        }

        #endregion Protected Methods
    }
}
