/*
 * Hosts the deposit workflow in a container activity that shows a close icon in place of the up
 * arrow, and ends the workflow when a DepositFinalizeMessage arrives. The subscription is made in
 * OnCreate and released in OnDestroy with the stored token. The message carries the finalize hint,
 * which is handed to FinalizeWorkflow.
 */
using Android.App;
using SelvaVan.Core.ViewModels;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Content.PM;
using Android.Views;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using SelvaVan.Core.Messages;
using Microsoft.AppCenter;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
	[Activity(Theme = "@style/TransparentStatusBar", WindowSoftInputMode = SoftInput.AdjustResize, Name = "selvavan.droid.activities.dashboard.deposit.DepositWorkflowContainerActivity",
		ScreenOrientation = ScreenOrientation.Behind)]
	public class DepositWorkflowContainerActivity : WorkflowContainerActivity<DepositWorkflowContainerViewModel>
	{
		private readonly IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
		private MvxSubscriptionToken _token;

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

			SetSupportActionBar(toolbar);

			SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			SupportActionBar.SetHomeAsUpIndicator (SelvaVan.Droid.Resource.Drawable.ic_action_close);

			// The token must be kept because OnDestroy needs it to unsubscribe. Delivery on the
			// main thread means FinalizeWorkflow runs on the UI thread.
			_token = _messenger.SubscribeOnMainThread<DepositFinalizeMessage>(OnDepositFinalizeMessage);

			this.SetWindowBackgroundDrawable(Resource.Drawable. scrim_inverse);
		}

		protected override void OnDestroy()
		{
			_messenger.Unsubscribe<DepositFinalizeMessage>(_token);
			base.OnDestroy();
		}

		private void OnDepositFinalizeMessage(DepositFinalizeMessage message)
		{
			FinalizeWorkflow(message.Hint);
		}

		public class DepositFinalizeMessage: AldevoMessage<FinalizeWorkflowPresentationHint>
		{
			public DepositFinalizeMessage(object sender, FinalizeWorkflowPresentationHint hint): base(sender, hint)
			{
			}

			public FinalizeWorkflowPresentationHint Hint { get { return MessageObject; } }
		}
	}
}
