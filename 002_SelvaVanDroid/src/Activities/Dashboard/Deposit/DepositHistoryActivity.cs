/*
 * Shows the deposit history screen. The activity inflates its layout, binds the toolbar title to
 * its view model, shows an up arrow and sets the window background. The template selector picks
 * one of two row layouts for each history item, depending on whether that deposit is pending.
 */
using Android.App;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.Extensions;
using Android.Content.PM;
using MvvmCross.Core.ViewModels;
using Microsoft.AppCenter.Analytics;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
	[Activity(Name = "selvavan.droid.activities.dashboard.deposit.DepositHistoryActivity",
		ScreenOrientation = ScreenOrientation.Behind, Theme = "@style/TransparentStatusBar")]
	public class DepositHistoryActivity : AldevoActivity<DepositHistoryViewModel>
	{
		protected override int LayoutResource { get { return Resource.Layout.act_dash_deposit_history; } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			this.BindToolbarTitle<DepositHistoryViewModel>();
			SupportActionBar.SetDisplayHomeAsUpEnabled(true);


			this.SetWindowBackgroundDrawable(Resource.Drawable. scrim_inverse);
		}
	}

#region HistoryTemplateSelector
	public class DepositHistoryTemplateSelector : AldevoTemplateSelector<DepositHistoryRowViewModel>
	{
		protected override int SelectItemViewType(DepositHistoryRowViewModel forItemObject)
		{
			// Pending rows get their own layout; every other row, whatever its state, uses the
			// standard one.
			if (forItemObject.Pending)
			{
				return Resource.Layout.lay_dash_deposit_history_row_pending;
			}
			else
			{
				return Resource.Layout.lay_dash_deposit_history_row;
			}
		}
	}

#endregion
}
