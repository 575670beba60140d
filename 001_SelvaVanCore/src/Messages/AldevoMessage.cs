/*
 * Generic base for messenger messages that carry one payload object, set at construction and
 * readable only by subclasses.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Messages
{
    public abstract class AldevoMessage<TMessage> : MvxMessage
    {
        protected readonly TMessage MessageObject;

        protected AldevoMessage(object sender, TMessage messageObject) : base(sender)
        {
            MessageObject = messageObject;
        }
    }
}
