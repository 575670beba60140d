/*
 * Adds a fixed character limit to a typed field entry with a hint and a value.
 */
namespace SelvaVan.Core.ViewModels
{
	public interface ICharacterLimitFieldEntryViewModel<T> : IFieldEntryViewModel<T>
	{
		int CharacterLimit { get; }
	}
}
