/*
 * One label/value row of account info; the credit card visitor sets Name to the detail key.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Account.Enums;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class AccountInfoViewModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
