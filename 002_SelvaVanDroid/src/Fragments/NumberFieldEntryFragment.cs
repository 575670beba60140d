using Android.Text;

using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// The base numeric field entry fragment (ex. number of ounces consumed), bindable to a view model that implements <see cref="IFieldEntryViewModel{TFieldType}" />.
    /// </summary>
    /// <typeparam name="TViewModel">The view model type the view will display.</typeparam>
    public abstract class NumberFieldEntryFragment<TViewModel> : FieldEntryFragment<TViewModel, string>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<string>, IFormViewModel
    {
        /// <summary>
        /// Gets the input type for the value text. Decimal and numeral entry types require a special input type be set.
        /// </summary>
        protected override InputTypes ValueTextInputType => InputTypes.ClassNumber;

        /// <summary>
        /// Gets the text appearance for the value text field.
        /// </summary>
        protected override int ValueTextAppearance
        {
            // Integer and string-valued number fields share one number-field text style, so
            // restyling that resource changes both.
            get { return Resource.Style.AldevoNumberField; }
        }
    }
}
