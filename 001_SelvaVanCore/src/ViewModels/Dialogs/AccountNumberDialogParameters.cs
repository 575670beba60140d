/*
 * Holds an account number in one public field, set by the constructor but still writable
 * afterwards.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.ViewModels.Help;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class AccountNumberDialogParameters
    {
        public AccountNumberDialogParameters(string accountNumber)
        {
            AccountNumber = accountNumber;
        }

        public string AccountNumber;
    }
}
