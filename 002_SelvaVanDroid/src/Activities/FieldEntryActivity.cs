/*
 * Provides generic single-field entry screens. The base class finds the edit text and binds it to
 * the view model's Value. It applies an input type and a text appearance from overridable
 * properties. It binds a character limit and an allowed-characters filter only when the view model
 * supports them. When the keyboard's Done action fires, it submits through CompleteUserCommand.
 * The string, number, integer and decimal subclasses change only the input type and the
 * appearance. The currency subclass binds through a "Currency" converter and keeps the text
 * prefixed with "$", with at most two digits after the point.
 */
using System;
using System.Linq.Expressions;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.BindingContext;

namespace SelvaVan.Droid.Activities
{
    public abstract class FieldEntryActivity<TViewModel, TField> : FormActivity<TViewModel>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<TField>, IFormViewModel
    {
        protected override int LayoutResource => Resource.Layout.FieldEntry;
        public CharacterLimitEditText ValueText { get; private set; }

        protected virtual InputTypes ValueTextInputType => InputTypes.TextFlagNoSuggestions;

        protected virtual int ValueTextAppearance => Resource.Style.MediumRoboto;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // AdjustResize makes the window shrink when the soft keyboard opens, so the field and
            // buttons stay reachable above it.
            Window.SetSoftInputMode(SoftInput.AdjustResize);
            ValueText = FindViewById<CharacterLimitEditText>(Resource.Id.text);
            // ValueText is assigned first because BindValue and its overrides use it directly.
            BindValue();
            ValueText.InputType = ValueTextInputType;
            TextViewCompat.SetTextAppearance(ValueText, ValueTextAppearance);

            // MaxLength is bound only when the view model implements the character-limit
            // interface; otherwise the limit set in the layout is kept.
            if (ViewModel is ICharacterLimitFieldEntryViewModel<TField>)
            {
                var bindingSet = this.CreateBindingSet<FieldEntryActivity<TViewModel, TField>, ICharacterLimitFieldEntryViewModel<TField>>();
                bindingSet.Bind(ValueText).For(et => et.MaxLength).To(vm => vm.CharacterLimit);
                bindingSet.Apply();
            }

            // The filter is skipped when AllowedCharacters is null, empty or whitespace, or when
            // the view model opts out by implementing INoCharacterFilter.
            if (!String.IsNullOrWhiteSpace(ViewModel.AllowedCharacters) && !(ViewModel is INoCharacterFilter))
            {
                var bindingSet = this.CreateBindingSet<FieldEntryActivity<TViewModel, TField>, IFieldEntryViewModel<TField>>();
                bindingSet.Bind(ValueText).For(et => et.AllowedCharacters).To(vm => vm.AllowedCharacters);
                bindingSet.Apply();
            }

            ValueText.EditorAction += OnEditorAction;

            ValueText.SimulateClick();
        }

        /// <summary>
        /// Only Done with an enabled command is consumed. Any other action, or Done while the
        /// command is disabled, stays unhandled, so the default editor processing still runs.
        /// </summary>
        private void OnEditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            e.Handled = false;

            if (e.ActionId == ImeAction.Done)
            {
                var command = ViewModel.CompleteUserCommand;
                if (command.Enabled)
                {
                    e.Handled = true;
                    command.Action.Execute(null);
                }
            }
        }

        /// <summary>
        /// Binds the text to Value with no converter; the currency subclass overrides this to add
        /// one.
        /// </summary>
        protected virtual void BindValue()
        {
            var bindingSet = this.CreateBindingSet<FieldEntryActivity<TViewModel, TField>, TViewModel>();
            bindingSet.Bind(ValueText).For("Text").To(vm => vm.Value);
            bindingSet.Apply();
        }

        protected override void OnDestroy()
        {
            // Detaching the handler drops the edit text's reference to this activity when it is
            // destroyed.
            ValueText.EditorAction -= OnEditorAction;
            base.OnDestroy();
        }
    }

    /// <summary>
    /// Keeps the default input type and appearance for plain text values.
    /// </summary>
    public abstract class StringFieldEntryActivity<TViewModel> : FieldEntryActivity<TViewModel, string>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<string>, IFormViewModel
    {
    }

    /// <summary>
    /// The value stays a string, but the keyboard is numeric and the text uses the smaller
    /// light-gray style.
    /// </summary>
    public abstract class NumberFieldEntryActivity<TViewModel> : FieldEntryActivity<TViewModel, string>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<string>, IFormViewModel
    {
        protected override InputTypes ValueTextInputType => InputTypes.ClassNumber;
        protected override int ValueTextAppearance => Resource.Style.SmallRobotoVeryLightGray;
    }

    public abstract class IntegerFieldEntryActivity<TViewModel> : FieldEntryActivity<TViewModel, int>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<int>, IFormViewModel
    {
        protected override InputTypes ValueTextInputType => InputTypes.ClassNumber;
        protected override int ValueTextAppearance => Resource.Style.SmallRobotoVeryLightGray;
    }

    public abstract class DecimalFieldEntryActivity<TViewModel> : FieldEntryActivity<TViewModel, decimal>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<decimal>, IFormViewModel
    {
        /// <summary>
        /// Combining the decimal flag with the number class lets the keyboard offer a decimal
        /// point.
        /// </summary>
        protected override InputTypes ValueTextInputType => InputTypes.NumberFlagDecimal | InputTypes.ClassNumber;
        protected override int ValueTextAppearance => Resource.Style.SmallRobotoVeryLightGray;
    }

    public abstract class CurrencyFieldEntryActivity<TViewModel> : DecimalFieldEntryActivity<TViewModel>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<decimal>, IFormViewModel
    {
        private const string Prefix = "$";

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            ValueText.AfterTextChanged += AfterTextChanged;

            // Posting defers the call until after the current UI work, so the caret lands at the
            // end of whatever text the binding has filled in.
            ValueText.Post(() => { ValueText.SetSelection(ValueText.Text.Length); });
        }

        protected override void OnDestroy()
        {
            ValueText.AfterTextChanged -= AfterTextChanged;
            base.OnDestroy();
        }

        protected override void BindValue()
        {
            var bindingSet = this.CreateBindingSet<FieldEntryActivity<TViewModel, decimal>, TViewModel>();
            bindingSet.Bind(ValueText).For("Text").To(vm => vm.Value).WithConversion("Currency");
            bindingSet.Apply();

            // A zero value keeps the text the binding produced; any other value is overwritten in
            // US-English currency format, so 12.5 becomes "$12.50".
            if (ViewModel.Value != 0)
                ValueText.Text = ViewModel.Value.ToString("C", Core.Constants.Culture.USEnglish);
        }

        /// <summary>
        /// Each assignment to Text inside this handler raises the event again. The second pass
        /// changes nothing, because the text already starts with "$" and has at most two decimals.
        /// For example, "$12.345" has its decimal at index 3, and 7 - 1 - 3 = 3 is more than 2, so
        /// it is cut to Substring(0, 6) = "$12.34".
        /// </summary>
        private void AfterTextChanged(object sender, AfterTextChangedEventArgs args)
        {
            var currentValue = args.Editable.ToString();

            // A missing prefix is restored, and any stray "$" is removed from elsewhere: "5$"
            // becomes "$5".
            if (!currentValue.StartsWith(Prefix))
            {
                var digits = currentValue.Replace(Prefix, string.Empty);
                ValueText.Text = $"{Prefix}{digits}";
            }

            if (ValueText.Text.Contains("."))
            {
                var decimalIndex = ValueText.Text.IndexOf(".", StringComparison.CurrentCulture);
                if (ValueText.Text.Length - 1 - decimalIndex > 2)
                    ValueText.Text =
                        ValueText.Text.Substring(0, decimalIndex + 3);
            }

            // Replacing the text can leave the caret at position 0; it is then moved to the length
            // of the text this call received.
            if (ValueText.SelectionEnd == 0)
                ValueText.SetSelection(currentValue.Length);
        }
    }
}
