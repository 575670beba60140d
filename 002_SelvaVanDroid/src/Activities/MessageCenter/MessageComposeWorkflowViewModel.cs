/*
 * A workflow container view model for message compose that adds nothing to its base class.
 */
namespace SelvaVan.Droid.Activities.MessageCenter
{
    public sealed class MessageComposeWorkflowViewModel : WorkflowContainerViewModel
    {
        public MessageComposeWorkflowViewModel ()
        {
        }
    }
 }
