/*
 * A base for deposit workflow screens. Its only change to WorkflowViewModel is the help key that
 * every subclass shares.
 */
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.File;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
	public abstract class DepositWorkflowViewModel : WorkflowViewModel
    {
        public override string HelpKey => "DepositsHelpInfo";

        protected DepositWorkflowViewModel()
        {
        }
    }
}
