/*
 * Declares a named option that raises property change notifications.
 */
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IOptionViewModel : IMvxNotifyPropertyChanged
	{
		string Name { get; set; }
	}
}
