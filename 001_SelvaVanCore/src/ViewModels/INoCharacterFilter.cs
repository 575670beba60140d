namespace SelvaVan.Core.ViewModels
{
	/// <summary>
	/// Marks a field entry screen whose text is not filtered by the allowed/not allowed character rules.
	/// </summary>
	public interface INoCharacterFilter
	{
	}
}
