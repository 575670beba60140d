/*
 * Investment account detail screen with an empty body, so every behaviour comes from
 * AccountDetailFragment<InvestmentInfo>. On handsets it goes in the container of an
 * AccountDetailContainerViewModel activity, and on tablets in detailContainer under
 * DashboardViewModel. Register gives it a fixed Java name.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.BindingContext;

using SelvaVan.Core;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Droid.UI.Attributes;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    [AldevoCompoundFragmentPresentation(
        HandsetActivityHostViewModelType = typeof(Activities.Dashboard.Accounts.AccountDetailContainerViewModel),
        HandsetFragmentContentId = Resource.Id.container,
        TabletActivityHostViewModelType = typeof(DashboardViewModel),
        TabletFragmentHostViewType = typeof(Activities.Dashboard.Accounts.AccountDetailContainerViewModel),
        TabletFragmentContentId = Resource.Id.detailContainer
    )]
    [Register( "InvestmentDetailFragment" )]
    public class InvestmentDetailFragment : AccountDetailFragment<InvestmentInfo>
    {}
}
