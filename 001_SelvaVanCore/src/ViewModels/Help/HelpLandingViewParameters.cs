/*
 * Passes the help key to the base parameters and adds an optional close command, which is null
 * when the caller gives none.
 */
using Conditions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Help
{
	public class HelpLandingViewParameters : HelpViewParameters
	{
		public HelpLandingViewParameters(
			string helpKey,
			IMvxAsyncCommand closeCommand = null) : 
			base(helpKey)
		{
			CloseCommand = closeCommand;
		}

		private IMvxAsyncCommand closeCommand;

		public IMvxAsyncCommand CloseCommand
		{
			get { return closeCommand; }
			set { closeCommand = value; }
		}
	}
}
