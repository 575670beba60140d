/*
 * Declares a read-only hint and a typed value for a single entry field.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface IFieldEntryViewModel<T> : IBaseViewModel
	{
		string Hint { get; }
		T Value { get; }
	}
}
