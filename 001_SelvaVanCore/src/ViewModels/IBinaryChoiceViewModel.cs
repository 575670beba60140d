/*
 * Combines the form contract with separate yes and no commands for a two-way choice.
 */
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IBinaryChoiceViewModel : IMvxViewModel, IFormViewModel, IBaseViewModel
	{
		UserCommand YesUserCommand { get; }

		UserCommand NoUserCommand { get; }
	}
}
