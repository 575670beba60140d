/*
 * Holds the account number handed to the MICR account number dialog.
 */
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class MicrAccountNumberDialogParameters
    {
        /// <summary>
        /// A public, writable field that the constructor sets.
        /// </summary>
        public string AccountNumber;

        public MicrAccountNumberDialogParameters(string accountNumber)
        {
            AccountNumber = accountNumber;
        }
    }
}
