/*
 * Provides the add-funds-to-savings step of the card replacement workflow, together with helpers
 * for its list. The fragment is shown inside the workflow container's frame and is not added to
 * the back stack. Once its view exists, the fragment adds spacing between the recycler view's
 * rows. Two string converters style dollar amounts for display: one bolds an amount inside text,
 * and the other shrinks a leading dollar sign. A template selector maps each row's view-model type
 * to a list item layout.
 */
using System;
using System.Globalization;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.UI.Views;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Exceptions;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard
{
    [MvxFragmentPresentation(
        typeof(ReplaceCardWorkflowContainerViewModel),
        Resource.Id.frame_workflow_container,
        AddToBackStack = false)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.replacecard.AddFundsToSavingsFragment")]
    public class AddFundsToSavingsFragment : Droid.Fragments.FormFragment<AddFundsToSavingsViewModel>
    {
        protected override int LayoutResource
            => Resource.Layout.fragment_add_funds_to_savings;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Added in OnViewCreated, so the recycler view already exists in the inflated layout.
            view.FindViewById<AldevoRecyclerView>(Resource.Id.recycler_view_add_funds_to_savings)
                .AddItemDecoration(new LinearSpacingItemDecoration());
        }
    }

    /// <summary>
    /// Bolds from the first "$" up to the next space, or to the end of the text. For "Send $25.00
    /// now", "$" is at index 5 and the space lies 6 characters later, so characters 5 to 10,
    /// "$25.00", become bold. The value must be non-null.
    /// </summary>
    public sealed class TransferAmountBoldValueConverter : MvxValueConverter<string>
    {
        protected override object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var indexOfDollarSign = value.IndexOf("$", StringComparison.Ordinal);

            var ssb = new SpannableStringBuilder(value);

            if (indexOfDollarSign >= 0)
            {
                // The space is searched from the dollar sign onward, so the result is an offset
                // from it, not a position in the whole string.
                var index = value.Substring(indexOfDollarSign)
                                 .IndexOf(" ", StringComparison.Ordinal);
                if (index < 0)
                {
                    // With no space after the amount, the bold span runs to the end of the string.
                    index = value.Length - indexOfDollarSign;
                }

                ssb.SetSpan(new Android.Text.Style.StyleSpan(TypefaceStyle.Bold),
                            indexOfDollarSign,
                            indexOfDollarSign + index,
                            SpanTypes.ExclusiveExclusive);
            }

            return ssb;
        }
    }

    /// <summary>
    /// Styles only text that starts with "$": the dollar sign is drawn at 80% size. A null or empty
    /// value gives an empty builder, and a "$" found later in the text leaves it unstyled.
    /// </summary>
    public sealed class ShippingPriceSuperscriptValueConverter : MvxValueConverter<string>
    {
        protected override object Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            int dollarSignPosition = -1;
            if (!string.IsNullOrEmpty(value))
            {
                dollarSignPosition = value.IndexOf("$", StringComparison.Ordinal);
            }

            var ssb = new SpannableStringBuilder(!string.IsNullOrEmpty(value) ? value : "");
            if (dollarSignPosition == 0)
            {
                ssb.SetSpan(new RelativeSizeSpan(0.80f), dollarSignPosition, dollarSignPosition + 1,
                    SpanTypes.ExclusiveExclusive);
                // A second span with scale 1 covers the text from the dollar sign to the end.
                ssb.SetSpan(new RelativeSizeSpan(1), dollarSignPosition, value.Length,
                    SpanTypes.ExclusiveExclusive);
            }

            return ssb;
        }
    }

    /// <summary>
    /// Returns the layout resource id as the row's view type. The types are checked in order, so
    /// the first match wins. Any other row type throws.
    /// </summary>
    public class AddFundsTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            if (forItemObject is TransferAccountInfoViewModel)
            {
                return (Resource.Layout.list_item_transfer_account_info);
            }
            else if (forItemObject is NameValueRowViewModel)
            {
                return (Resource.Layout.list_item_name_value_pair_row);
            }
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
