/*
 * Maps each row view model in the account list to its layout. Accounts, the swipeable area and the
 * placeholder loading rows each have their own template, and the layout id also serves as the view
 * type.
 */
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Utilities;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public class AccountListTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        public const int Account = Resource.Layout.template_account;
        public const int Swipeable = Resource.Layout.template_swipeable;

        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            if (forItemObject is AccountViewModel)
            {
                return AccountListTemplateSelector.Account;
            }
            else if (forItemObject is AccountListViewModel.SwipableAreaViewModel)
            {
                return AccountListTemplateSelector.Swipeable;
            }
            else if (forItemObject is AccountListAdapter.AccountLoadingRowViewModel)
            {
                return Resource.Layout.template_account_loading;
            }

            // Any other row type throws instead of falling back to a default, so each new row view
            // model needs its own case here.
            throw new MvxException("Did not recognize item type " + forItemObject.GetType().FullName);
        }
    }
}
