using SelvaVan.Core.ViewModels;

namespace SelvaVan.Droid.Activities
{
    /// <summary>
    /// Implemented by a type can motivate the end of a workflow
    /// </summary>
    public interface IWorkflowFinalizer
    {
        /// <summary>
        /// Called to dismiss the Workflow 
        /// </summary>
        void FinalizeWorkflow(FinalizeWorkflowPresentationHint hint);
    }
}
