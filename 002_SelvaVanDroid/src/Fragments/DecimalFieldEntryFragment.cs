using Android.Text;

using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// The base decimal field entry fragment (ex. number of ounces consumed), bindable to a view model that implements <see cref="IFieldEntryViewModel{TFieldType}" />.
    /// </summary>
    /// <typeparam name="TViewModel">The view model type the view will display.</typeparam>
    public abstract class DecimalFieldEntryFragment<TViewModel> : FieldEntryFragment<TViewModel, decimal>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<decimal>, IFormViewModel
    {
        /// <summary>
        /// Gets the input type for the value text. Decimal and numeral entry types require a special input type be set.
        /// </summary>
        protected override InputTypes ValueTextInputType => InputTypes.NumberFlagDecimal | InputTypes.ClassNumber;

        /// <summary>
        /// Gets the text appearance for the value text field.
        /// </summary>
        protected override int ValueTextAppearance
        {
            // The decimal flag added to ClassNumber lets the keyboard show a decimal point. The
            // text style is the one shared with the integer and number fields.
            get { return Resource.Style.AldevoNumberField; }
        }
    }
}
