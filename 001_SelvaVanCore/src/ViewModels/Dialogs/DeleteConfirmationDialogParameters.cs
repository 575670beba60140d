/*
 * Carries the values a delete confirmation dialog is given: the text of the item to delete, its
 * Guid identifier and a message type name.
 */
using System;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class DeleteConfirmationDialogParameters
    {
        public string DeleteItem;
        public Guid Identifier;
        public string MessageTypeName;

        public DeleteConfirmationDialogParameters(string deleteItem,
            Guid identifier,
            string messageTypeName)
        {
            DeleteItem = deleteItem;
            Identifier = identifier;
            MessageTypeName = messageTypeName;
        }
    }
}
