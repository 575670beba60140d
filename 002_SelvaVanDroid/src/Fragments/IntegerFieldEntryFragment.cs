using Android.Text;

using SelvaVan.Core.ViewModels;

using Java.Lang;

using MvvmCross.Binding.BindingContext;

using Math = System.Math;

namespace SelvaVan.Droid.Fragments
{
    /// <summary>
    /// The base integer field entry fragment (ex. number of drinks consumed), bindable to a view model that implements <see cref="IFieldEntryViewModel{TFieldType}" />.
    /// </summary>
    /// <typeparam name="TViewModel">The view model type the view will display.</typeparam>
    public abstract class IntegerFieldEntryFragment<TViewModel> : FieldEntryFragment<TViewModel, int>
        where TViewModel : BaseViewModel, IFieldEntryViewModel<int>, IFormViewModel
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
            // ClassNumber without the decimal flag lets the soft keyboard offer digits only,
            // matching the int value type. The style resource is the same one used by the other
            // number fields.
            get { return Resource.Style.AldevoNumberField; }
        }
    }
}
