/*
 * Container activity for the transfer workflow, configured the same way as the add-account
 * container: an attached toolbar, a close icon as the home button and the blue background.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer
{
    [Activity(
        Name = "selvavan.droid.activities.dashboard.transfers.transfer.TransferWorkflowContainerActivity",
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.Behind,
        WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public sealed class TransferWorkflowContainerActivity : WorkflowContainerActivity<TransferWorkflowContainerViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // Attaches the layout's toolbar as the action bar. The SupportActionBar calls below
            // would hit null without this step.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close);

            this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
        }
    }

    /// <summary>
    /// Empty view model used only as the generic argument for this container.
    /// </summary>
    public sealed class TransferWorkflowContainerViewModel : WorkflowContainerViewModel { }
}
