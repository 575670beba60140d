/*
 * Shows the ATM rebate dialog and bolds the available amount where it appears inside the subheader
 * text. OnCreate binds three activity properties to the view model. Each setter stores its value
 * and rebuilds the description, so the text is redrawn whenever any of them changes.
 */
using Android.App;
using Android.Content.PM;
using SelvaVan.Core.ViewModels.Dialogs;
using Android.OS;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using SelvaVan.Droid.Views;
using Android.Text;
using MvvmCross.Binding.BindingContext;
using Android.Text.Style;
using System;

namespace SelvaVan.Droid.Activities.Dashboard.Settings
{
	[Activity(Theme = "@style/AppTheme.Translucent", ScreenOrientation = ScreenOrientation.Behind, Name = "selvavan.droid.activities.dashboard.settings.AtmRebateDialogActivity")]
	public class AtmRebateDialogActivity : SingleButtonDialogActivity<AtmRebateDialogViewModel>
	{
		private string _AvailableAmount;
		private string _AsOfFooter;
		private string _Subheader;

		protected override int LayoutResource { get { return Resource.Layout.act_dash_settings_dialog_atm_rebate; } }

		public string AvailableAmount { get { return _AvailableAmount; } set { _AvailableAmount = value; DescriptionTextUpdated(); } }
		public string AsOfFooter { get { return _AsOfFooter; } set { _AsOfFooter = value; DescriptionTextUpdated(); } }
		public string Subheader { get { return _Subheader; } set { _Subheader = value; DescriptionTextUpdated(); } }

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);

			var bindingSet = this.CreateBindingSet<AtmRebateDialogActivity, AtmRebateDialogViewModel>();

			bindingSet.Bind(this).For(dl => dl.AvailableAmount).To(vm => vm.AvailableAmount);
			bindingSet.Bind(this).For(dl => dl.AsOfFooter).To(vm => vm.AsOfFooter);
			bindingSet.Bind(this).For(dl => dl.Subheader).To(vm => vm.Subheader);

			bindingSet.Apply();
		}

		public void DescriptionTextUpdated()
		{
			var descView = FindViewById<FontTextView>(Resource.Id.dash_rebate_atm_dialog_desc);
			// Bindings can set the properties one at a time, so nothing is drawn until both the
			// amount and the subheader are non-null.
			if (AvailableAmount == null || Subheader == null) { return; }

			String origString = Subheader;
			SpannableString spannable = new SpannableString(origString);

			int availLength = AvailableAmount.Length;
			// Only the first match is bolded. For the subheader "You have $5.00 available" and the
			// amount "$5.00", the span covers indexes 9 to 14. If the amount is not found, the
			// text is shown without bold.
			int availIndex = origString.IndexOf(AvailableAmount, StringComparison.CurrentCulture);
			if (availIndex >= 0)
			{
				spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), availIndex, availIndex + availLength, SpanTypes.ExclusiveExclusive);
			}
			
			descView.TextFormatted = spannable;
		}
	}
}
