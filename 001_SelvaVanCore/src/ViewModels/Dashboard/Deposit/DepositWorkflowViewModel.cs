using SelvaVan.Core.Models.API.Bills;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using SelvaVan.Core.ViewModels.API;
using SelvaVan.Core.ViewModels.Dashboard.Bills;
using SelvaVan.Plugins.Location;
using MvvmCross.Core.ViewModels;
using SelvaVan.API.Interface;
using MvvmCross.Plugins.File;
using WLib;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
	public abstract class DepositWorkflowViewModel : WorkflowViewModel
    {
        /// <summary>
        /// Every deposit workflow step shares this help topic key.
        /// </summary>
        public override string HelpKey => "DepositsHelpInfo";

        protected DepositWorkflowViewModel()
        {
        }
    }
}
