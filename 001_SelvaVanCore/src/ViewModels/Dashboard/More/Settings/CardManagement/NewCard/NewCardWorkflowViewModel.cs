/*
 * Base for the new-card workflow screens: it fixes the help key they all report and gives each
 * instance an alert service resolved from the Mvx container when its field initializer runs.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard;
using SelvaVan.Core.Models.API.CardManagement;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
	public abstract class NewCardWorkflowViewModel : WorkflowViewModel
	{
		public override string HelpKey
		{
			get { return "workflow_PassedCardReplacementIndex"; }
		}

		protected readonly IAlertService _alertService = Mvx.Resolve<IAlertService>();
	}
}
