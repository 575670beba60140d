/*
 * Shows a warning step whose subheader text comes from the view model, with one phrase rendered in
 * bold. OnViewCreated finds the subheader view and binds the view model's Subheader to this
 * fragment's Subheader property. Each assignment runs SubheaderUpdated, which builds a styled
 * string and puts it into the text view.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.Fragments;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.LostStolen;
using SelvaVan.Droid.UI.Activities.Dashboard.Settings.CardManagement.ReplaceCard;
using SelvaVan.Droid.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.LostStolen
{
    [MvxFragmentPresentation(typeof(ReplaceCardWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [MvxFragmentPresentation(typeof(LostStolenWorkflowContainerViewModel), Resource.Id.ReplaceCardContainerFrameLayout)]
    [Register("selvavan.droid.fragments.dashboard.more.cardmanagement.loststolen.WarningFragment")]
    public class WarningFragment : FormFragment<WarningViewModel>
    {
        #region Properties

        protected override int LayoutResource => Resource.Layout.WarningFragment;

        /// <summary>
        /// Must be assigned before the binding set is applied, because applying it pushes the
        /// current Subheader through the setter into SubheaderUpdated, which writes to this view.
        /// </summary>
        public FontTextView SubheaderTextView { get; set; }

        string _Subheader;
        public string Subheader
        {
            get { return _Subheader; }
            set
            {
                _Subheader = value;
                SubheaderUpdated();
            }
        }

        #endregion

        #region Lifecycle

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            SubheaderTextView = view.FindViewById<FontTextView>(Resource.Id.SubheaderTextView);
            // The binding target is the fragment itself, not a widget, so every change runs
            // through the Subheader setter.
            var set = this.CreateBindingSet<WarningFragment, WarningViewModel>();
            set.Bind(this).For(v => v.Subheader).To(vm => vm.Subheader);
            set.Apply();
        }

        #endregion

        public void SubheaderUpdated()
        {
            // A null or empty subheader returns early, leaving whatever text the view already
            // shows.
            if (string.IsNullOrEmpty(Subheader))
                return;

            // LastIndexOf picks the final occurrence. For "Tell us, call us" with "us", only the
            // second match, at index 14, is bolded, giving the range [14, 16). The ordinal
            // comparison means letter case must match exactly.
            var index = Subheader.LastIndexOf(this.ViewModel.SubheaderHighlightedText, StringComparison.Ordinal);

            // If the phrase is missing, index is -1 and no span is set, so the plain text is
            // shown.
            var spannable = new SpannableString(Subheader);
            // The span covers exactly the match. For example,
            // "Call us now" with "us" gives index 5 and bolds [5, 7), which is "us".
            if (index >= 0)
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), index, index + ViewModel.SubheaderHighlightedText.Length, SpanTypes.ExclusiveExclusive);

            // TextFormatted carries the span into the view; assigning plain Text would lose the
            // bold.
            this.SubheaderTextView.TextFormatted = spannable;
        }
    }
}
