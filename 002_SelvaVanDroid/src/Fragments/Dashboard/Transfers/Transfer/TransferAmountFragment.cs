/*
 * Presents the transfer amount step as a currency entry screen. After the base view is built, it
 * recolours the delimiters text with the flag red colour.
 */
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;
using SelvaVan.Droid.Activities.Dashboard.Transfers.Transfer;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Transfers.Transfer
{
    [MvxFragmentPresentation(typeof(TransferWorkflowContainerViewModel), Resource.Id.fragment_content_frame)]
	[Register("selvavan.droid.fragments.dashboard.transfers.transfer.TransferAmountFragment")]
	public class TransferAmountFragment: CurrencyFieldEntryFragment<TransferAmountViewModel>
    {
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            // Base setup must run first so that the view already contains the delimiters text
            // view.
            base.OnViewCreated(view, savedInstanceState);

            // If the layout has no delimiters view, the lookup returns null and SetTextColor
            // throws.
            var delimitersTextView = view.FindViewById<TextView>(Resource.Id.delimiters);
            var red = new Color(ContextCompat.GetColor(Activity, Resource.Color.flagRed));
            delimitersTextView.SetTextColor(red);
        }
    }
}
