/*
 * Fragments for the pay-bill workflow, each shown in a container of
 * BillPayWorkflowContainerViewModel, plus the template selector for the review rows. The review
 * screen keeps its instance and runs ShowBillPayCommand every time its view is created; the other
 * steps only name a layout or take all behaviour from the shared form and entry base fragments.
 */
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill;
using SelvaVan.Droid.Activities.Dashboard.BillPay;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform.Exceptions;
using SelvaVan.Core.Services;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Fragments.Dashboard.BillPay
{
    [MvxFragmentPresentation(typeof(BillPayWorkflowContainerViewModel), Resource.Id.master_container, false)]
    [Register("ReviewPayBillFragment")]
    public class ReviewPayBillFragment : AldevoFragment<ReviewPayBillViewModel>
    {
        #region AldevoFragment Overrides
        protected override int LayoutResource => Resource.Layout.fragment_review_pay_bill;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance across configuration changes.
            this.RetainInstance = true;
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle();

            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);

            // Passes false for the first divider flag where the add-payee review passes true.
            recycler.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.divider, false, true));
            // Runs on every view creation, including after a rotation of the retained fragment.
            this.ViewModel.ShowBillPayCommand.Execute();
        }
        #endregion
    }

    public class ReviewPayBillTemplateSelector : AldevoTemplateSelector<RowViewModel>
    {
        #region AldevoTemplateSelector Overrides
        /// <summary>
        /// Returns a layout resource id as the view type itself. Checks run in order, so a row that
        /// is both from-to and name-value gets the two-column layout; a row matching none throws.
        /// </summary>
        protected override int SelectItemViewType(RowViewModel forItemObject)
        {
            if (forItemObject is IFromToRowViewModel)
                return Resource.Layout.row_view_two_column;
            if (forItemObject is ReviewPayBillViewModel.PaymentRowViewModel)
                return Resource.Layout.payment_row;
            if (forItemObject is NameValueRowViewModel)
                return Resource.Layout.row_view;
            throw new MvxException(string.Concat("Did not recognize RowViewModel type ", forItemObject.GetType()));
        }
        #endregion
    }

    [MvxFragmentPresentation(typeof(BillPayWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("PayFromFragment")]
    public class PayFromFragment : Fragments.FormFragment<PayFromViewModel>
    {
        #region FormFragment properties
        /// <summary>
        /// Only the layout is chosen here; form behaviour comes from FormFragment.
        /// </summary>
        protected override int LayoutResource => Resource.Layout.fragment_pay_from_form;
        #endregion
    }

    [MvxFragmentPresentation(typeof(BillPayWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.PayToFragment")]
    public class PayToFragment : Fragments.FormFragment<PayToViewModel>
    {
        #region FormFragment properties
        protected override int LayoutResource => Resource.Layout.fragment_pay_to_form;
        #endregion
    }


    [MvxFragmentPresentation(typeof(BillPayWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.PaymentDateFragment")]
    public class PaymentDateFragment : Fragments.DateSelectionFormFragment<PaymentDateViewModel>
    {
    }

    [MvxFragmentPresentation(typeof(BillPayWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.PayAmountFragment")]
    public class PayAmountFragment : Fragments.CurrencyFieldEntryFragment<PayAmountViewModel>
    {
    }
}
