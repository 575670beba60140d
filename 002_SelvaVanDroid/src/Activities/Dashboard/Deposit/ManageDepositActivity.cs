/*
 * Lists a deposit's rows for ManageDepositViewModel in a recycler. The activity binds the toolbar
 * title and shows a custom back arrow. It also gives the recycler a divider decoration: no divider
 * above the first row, one below the last. ManageDepositTemplateSelector picks each row's layout
 * from the row's runtime type.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V7.Widget;
using Android.OS;
using SelvaVan.Core.ViewModels.Dashboard.Deposit;
using SelvaVan.Droid.UI.Views.Recycler;
using MvvmCross.Platform.Exceptions;
using SelvaVan.Core.ViewModels.Dashboard;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.Extensions;

namespace SelvaVan.Droid.Activities.Dashboard.Deposit
{
    [Activity(
        Theme = "@style/TransparentStatusBar",
        ScreenOrientation = ScreenOrientation.Behind,
        Name = "selvavan.droid.activities.dashboard.deposit.ManageDepositActivity"
    )]
    public class ManageDepositActivity : AldevoActivity<ManageDepositViewModel>
    {
        protected override int LayoutResource => Resource.Layout.ManageDepositActivity;

        MvxRecyclerView _recycler;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.BindToolbarTitle<ManageDepositViewModel>();
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.btn_back);

            // The recycler's rows come from the layout's bindings, and their layouts come from
            // ManageDepositTemplateSelector.
            _recycler = FindViewById<MvxRecyclerView>(Resource.Id.recycler);
            _recycler.AddItemDecoration(new FirstLastDividerItemDecoration(this, Resource.Drawable.rounded_divider, showFirstDivider: false, showLastDivider: true));

            this.SetWindowBackgroundDrawable(Resource.Drawable.ico_statement_bg); // defer fade-in *on top of* the background image
        }
    }

    public class ManageDepositTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        /// <summary>
        /// The layout resource id doubles as the recycler view type, so each distinct layout is its
        /// own view type. A ReviewDepositViewModel.CheckImageRowViewModel gets the check-image
        /// layout. A ManageDepositViewModel.DepositAmountToRowViewModel gets the amount layout.
        /// </summary>
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            if(forItemObject is ReviewDepositViewModel.CheckImageRowViewModel)
            {
                return Resource.Layout.ManageDepositActivity_ListItemCheckImage;
            }

            if(forItemObject is ManageDepositViewModel.DepositAmountToRowViewModel)
            {
                return Resource.Layout.ManageDepositActivity_ListItemDepositAmountTo;
            }

            // Any other row type throws MvxException naming that type, so a new row type needs a
            // matching branch here. A null item fails both type tests and then throws
            // NullReferenceException at GetType.
            throw new MvxException("Did not recognize type " + forItemObject.GetType());
        }
    }
}
