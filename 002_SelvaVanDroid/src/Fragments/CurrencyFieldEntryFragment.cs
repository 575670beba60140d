using System;
using System.Linq;

using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using SelvaVan.Core;
using SelvaVan.Core.ViewModels;

using Java.Lang;

using MvvmCross.Binding.BindingContext;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// The base monetary field entry fragment, bindable to a view model that implements <see cref="IFieldEntryViewModel{Decimal}" />.
    /// </summary>
    /// <typeparam name="TViewModel">The view model type the view will display.</typeparam>
    public abstract class CurrencyFieldEntryFragment<TViewModel> : DecimalFieldEntryFragment<TViewModel>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<decimal>, IFormViewModel
    {
        /// <summary>
        /// Every edit is forced to begin with this symbol, and the initial value is formatted as
        /// US-English currency, so the two must match.
        /// </summary>
        private const string Prefix = "$";

        /// <summary>
        /// Called immediately after the fragment's view is created.
        /// </summary>
        /// <param name="view">The newly created view.</param>
        /// <param name="savedInstanceState">The saved state of the fragment.</param>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Subscribed after base setup so that ValueText already exists, and detached again in
            // OnDestroyView so a destroyed view is not updated.
            ValueText.AfterTextChanged += AfterTextChanged;
            // Posted rather than called directly, so the caret moves to the end only after the
            // bound text has been laid out.
            ValueText.Post(GoToEnd);
        }

        /// <summary>
        /// Called when the view is being destroyed.
        /// </summary>
        public override void OnDestroyView()
        {
            ValueText.AfterTextChanged -= AfterTextChanged;
            base.OnDestroyView();
        }

        /// <summary>
        /// Binds the value field.
        /// </summary>
        protected override void BindValue()
        {
            var bindingSet = this.CreateBindingSet<FieldEntryFragment<TViewModel, decimal>, TViewModel>();

            bindingSet
                .Bind(ValueText)
                .For(nameof(ValueText.Text))
                .To(vm => vm.Value)
                .WithConversion("Currency", null);

            bindingSet.Apply();

            // A zero value leaves the field to the converter's output, so it is not prefilled as
            // "$0.00". Any other value is shown with two decimals, for example 12.5 as "$12.50".
            if (ViewModel.Value != 0)
            {
                ValueText.Text = ViewModel.Value.ToString("C", Core.Constants.Culture.USEnglish);
            }
        }

        private void AfterTextChanged(object sender, AfterTextChangedEventArgs args)
        {
            var enteredValue = args.Editable.ToString();
            // Setting Text from inside this handler raises the handler again. The prefix check and
            // the trimming only change text that is not yet in the right form, so the second pass
            // ends without further changes.
            if (!enteredValue.StartsWith(Prefix, StringComparison.CurrentCulture))
            {
                var valueSansPrefix = enteredValue.Replace(Prefix, string.Empty);
                ValueText.Text = $"{Prefix}{valueSansPrefix}";
            }

            if (ValueText.Text.Contains("."))
            {
                var index = ValueText.Text.IndexOf(".", StringComparison.CurrentCulture);
                // This counts the digits after the point. For "$1.234" the point is at index 2 and
                // the length is 6, so there are 3 places, and the text is cut to "$1.23".
                var decimalPlaces = ValueText.Text.Length - 1 - index;
                if (decimalPlaces > 2)
                {
                    ValueText.Text = ValueText.Text.Substring(0, index + 3);
                }
            }

            // Replacing Text resets the caret to 0. The caret is put back at the end of the text
            // as it stood before the change.
            if (ValueText.SelectionEnd == 0)
            {
                ValueText.SetSelection(enteredValue.Length);
            }
        }

        private void GoToEnd()
        {
            ValueText.SetSelection(ValueText.Text.Length);
        }
    }
}
