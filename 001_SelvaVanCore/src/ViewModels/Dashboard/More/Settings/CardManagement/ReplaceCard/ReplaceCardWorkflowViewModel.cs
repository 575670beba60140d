/*
 * Serves as the shared base for the card-replacement screens. It gives each subclass an alert
 * service and the same help key.
 */
using MvvmCross.Platform;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public abstract class ReplaceCardWorkflowViewModel : WorkflowViewModel
    {
        /// <summary>
        /// The alert service is resolved from the MvvmCross container when each instance is
        /// constructed.
        /// </summary>
        protected readonly IAlertService _alertService = Mvx.Resolve<IAlertService>();

        public override string HelpKey
        {
            get => $"H_ReplaceDebitCard";
        }
    }
}
