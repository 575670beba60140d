/*
 * Loan account detail screen, taking all its behaviour from AccountDetailFragment<LoanInfo>. The
 * presentation attribute puts it in the container of an AccountDetailContainerViewModel activity
 * on handsets and in detailContainer under DashboardViewModel on tablets. Register sets the Java
 * class name.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using MvvmCross.Platform;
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
    [Register( "LoanDetailFragment" )]
    public class LoanDetailFragment : AccountDetailFragment<LoanInfo>
    {}
}
