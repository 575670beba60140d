/*
 * Declares the shared view model surface: a title, content hiding, resume, a help command with a
 * settable HelpKey, and the allowed and not-allowed character sets.
 */
using System;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
	public interface IBaseViewModel : IMvxViewModel, IDisposable
	{
		string Title { get; }
		bool HideContent { get; }
		void Resume();
		IMvxAsyncCommand ShowHelpCommand { get; }
		string HelpKey { get; set; }
		string NotAllowedCharacters { get; }
		string AllowedCharacters { get; }
	}
}
