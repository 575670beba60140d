/*
 * Turns ordered key lists into account-info rows for loan and share models, resolving each key
 * through a per-model helper and dropping keys that produce null. The address-row factories wrap
 * initialization in a delegate so it runs later.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Account;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvvmCross.Core.ViewModels.MvxObservableCollection<AccountInfoViewModel>>
    {
        private static Func<Task> CreateLoanAddressRowInitializer(AddressRowViewModel addressRow)
        {
            // Initialize is not called here; it runs only when the delegate is invoked, once per
            // invocation.
            return async () => await addressRow.Initialize();
        }

        public System.Collections.Generic.IEnumerable<AccountInfoViewModel> VisitLoanInfo(System.Collections.Generic.List<string> keyList, SelvaVan.Core.Models.API.Account.LoanInfo model)
        {
            // Results are lazy: keys are resolved only as the caller enumerates, in keyList order,
            // and again on each enumeration.
            foreach (var key in keyList)
            {
                var value = GetAccountDetail(key, model);
                if (value != null)
                    yield return value;
            }
        }

        private static Func<Task> CreateShareAddressRowInitializer(AddressRowViewModel addressRow)
        {
            return async () => await addressRow.Initialize();
        }

        public System.Collections.Generic.IEnumerable<AccountInfoViewModel> VisitShareInfo(System.Collections.Generic.List<string> keyList, SelvaVan.Core.Models.API.Account.ShareInfo model)
        {
            foreach (var key in keyList)
            {
                var value = ProcessKey(key, model);
                if (value != null)
                    yield return value;
            }
        }
    }
}
