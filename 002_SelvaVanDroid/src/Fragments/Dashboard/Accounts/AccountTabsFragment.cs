/*
 * Declares the two concrete account detail fragments, one for share accounts and one for credit
 * loans, each closing the generic AccountDetailFragment over its account info type. The attributes
 * hold only the presentation placement and the class name exposed to Java; all behaviour comes
 * from the base class.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget.Helper;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.Activities.Dashboard;
using SelvaVan.Droid.Activities.Dashboard.Accounts;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Attributes;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Converters;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    /// <summary>
    /// On handsets the fragment goes into fragment_accounts_list inside the
    /// AccountDetailContainerViewModel activity. On tablets it goes into fragment_container of that
    /// view model's fragment, within the dashboard activity.
    /// </summary>
    [AldevoCompoundFragmentPresentation(
        HandsetActivityHostViewModelType = typeof(AccountDetailContainerViewModel),
        HandsetFragmentContentId = Resource.Id.fragment_accounts_list,
        TabletActivityHostViewModelType = typeof(SelvaVan.Core.ViewModels.Dashboard.DashboardViewModel),
        TabletFragmentHostViewType = typeof(AccountDetailContainerViewModel),
        TabletFragmentContentId = Resource.Id.fragment_container)]
    [Register("ShareDetailFragment")]
    public class ShareDetailFragment : AccountDetailFragment<ShareInfo>
    {
    }

    [AldevoCompoundFragmentPresentation(
        HandsetActivityHostViewModelType = typeof(AccountDetailContainerViewModel),
        HandsetFragmentContentId = Resource.Id.fragment_accounts_list,
        TabletActivityHostViewModelType = typeof(SelvaVan.Core.ViewModels.Dashboard.DashboardViewModel),
        TabletFragmentHostViewType = typeof(AccountDetailContainerViewModel),
        TabletFragmentContentId = Resource.Id.fragment_container)]
    [Register("CreditLoanDetailFragment")]
    public class CreditLoanDetailFragment : AccountDetailFragment<CreditLoanInfo>
    {
    }
}
