/*
 * Part of an account visitor whose result type is an observable collection of account-info view
 * models. Each row visit awaits the row's Initialize before handing it to Display, and Convert
 * maps attribute strings through Resolve.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.Account;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        public async Task VisitAsync(RoutingNumberRowViewModel model)
        {
            await model.Initialize();

            Display(model);
        }

        public async Task VisitAsync(AddressRowViewModel model)
        {
            await model.Initialize();

            Display(model);
        }

        /// <summary>
        /// Lazy iterator: Resolve runs only while the caller enumerates, again on every
        /// re-enumeration, and rows it returns as null are skipped.
        /// </summary>
        public IEnumerable<AccountInfoViewModel> Convert(List<string> erInfo, ShareInfo shareInfo)
        {
            foreach (var attribute in erInfo)
            {
                var viewModel = Resolve(attribute, shareInfo);

                if (viewModel == null)
                    continue;

                yield return viewModel;
            }
        }
    }
}
