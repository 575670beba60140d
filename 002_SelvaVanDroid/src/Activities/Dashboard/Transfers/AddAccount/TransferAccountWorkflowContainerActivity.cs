/*
 * Container activity for the add-transfer-account workflow. It adds a toolbar with a close button
 * and the blue background to the shared WorkflowContainerActivity behavior.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Transfers.AddAccount
{
    [Activity(
         Name = "selvavan.droid.activities.dashboard.transfers.addaccount.TransferAccountWorkflowContainerActivity",
		 Theme = "@style/TransparentStatusBar",
		 WindowSoftInputMode = SoftInput.AdjustResize,
		 ScreenOrientation = ScreenOrientation.Behind
     )]
    public sealed class TransferAccountWorkflowContainerActivity : WorkflowContainerActivity< TransferAccountWorkflowContainerViewModel >
	{
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // Must run before SupportActionBar is used on the following lines, because that
            // property is null until a toolbar is attached.
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_close);
			
			this.SetWindowBackgroundDrawable(Resource.Drawable.gradient_blue_menu);
		}
    }

    /// <summary>
    /// Empty view model that only supplies the generic type argument for this container.
    /// </summary>
    public sealed class TransferAccountWorkflowContainerViewModel : WorkflowContainerViewModel { }
}
