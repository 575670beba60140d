/*
 * Messenger message that answers a delete prompt; IsConfirmed returns true only when the delete
 * was confirmed and the caller's Guid matches the stored one.
 */
using System;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Messages
{
    public class DeleteConfirmationMessage : MvxMessage
    {
        private readonly Guid _identifier;
        private readonly bool _confirmed;

        public DeleteConfirmationMessage(object sender, bool confirmed, Guid identifier) : base(sender)
        {
            _confirmed = confirmed;
            _identifier = identifier;
        }

        public bool IsConfirmed(Guid identifier)
        {
            return _confirmed && identifier == _identifier;
        }
    }
}
