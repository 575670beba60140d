/*
 * Carries a title and view-model type as a presentation hint, and creating one publishes a
 * FinalizeWorkflowMessage that wraps it.
 */
using SelvaVan.Core.ViewModels.Dashboard;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;
using System;

namespace SelvaVan.Core.ViewModels
{
    public class FinalizeWorkflowPresentationHint : MvxPresentationHint
    {
        public string Title;
        public Type ViewModelType;
        /// <summary>
        /// Both fields are assigned before the publish, so the hint that the message carries
        /// already has them set.
        /// </summary>
        public FinalizeWorkflowPresentationHint(string title, Type viewModelType)
        {
            Title = title;
            ViewModelType = viewModelType;

            //send message to ViewModels that they need to finalize their workflows
            Mvx.Resolve<IMvxMessenger>().Publish(new FinalizeWorkflowMessage(this));
        }
    }
}
