using MvvmCross.Core.ViewModels;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels
{
	/// <summary>
	/// A multiple choice screen whose options are grouped in titled sections.
	/// </summary>
	public interface IMultipleChoiceSectionViewModel<T> : IMultipleChoiceViewModel<SectionViewModel<T>> where T : class, IMvxNotifyPropertyChanged
	{
	}
}
