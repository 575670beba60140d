/*
 * Messenger message carrying one progress value, set at construction and exposed as a read-only
 * field.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Messages
{
    public class ProgressMessage : MvxMessage
    {
        public readonly double Progress;

        public ProgressMessage(object sender, double progress) : base(sender)
        {
            Progress = progress;
        }
    }
}
