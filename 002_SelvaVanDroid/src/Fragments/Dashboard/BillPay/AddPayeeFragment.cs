/*
 * Fragments for the add-payee workflow, each shown in a container of
 * AddPayeeWorkflowContainerViewModel; most entry steps reuse the shared field-entry base fragments
 * with no code of their own. The review screen sits in master_container, keeps its instance and
 * runs ShowEnterPayeeNameCommand on each view creation. The address form limits its five fields to
 * the view model's allowed characters when it supplies a set. The phone step allows only digits,
 * parentheses and hyphens up to 14 characters, and rewrites the text after every edit into a
 * "(XXX) XXX-XXXX" shape.
 */
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Text;
using Android.Views;
using Android.Widget;
using SelvaVan.Core.Models;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using SelvaVan.Droid.Activities.Dashboard.BillPay;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.UI;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Views;
using SelvaVan.Droid.Views.Recycler;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Droid.Views.Attributes;
using MvvmCross.Plugins.Location;
using System;
using System.Text.RegularExpressions;

namespace SelvaVan.Droid.Fragments.Dashboard.BillPay
{
    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("EnterPayeeNameFragment")]
    public class EnterPayeeNameFragment : Fragments.StringFieldEntryFragment<EnterPayeeNameViewModel>
    {
        #region AldevoFragment overrides
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var fieldControl = view.FindViewById<CharacterLimitEditText>(Resource.Id.field_control);
            // Puts the caret after any prefilled name so typing continues at the end.
            fieldControl?.SetSelection(fieldControl.Text.Length);
        }
        #endregion
    }

    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.master_container, false)]
    [Register("ReviewAddPayeeFragment")]
    public class ReviewAddPayeeFragment : AldevoFragment<ReviewAddPayeeViewModel>
    {
        protected override int LayoutResource => Resource.Layout.fragment_review_add_payee;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Keeps this fragment instance across configuration changes.
            RetainInstance = true;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            this.BindToolbarTitle();

            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);

            recycler.AddItemDecoration(new FirstLastDividerItemDecoration(Activity, Resource.Drawable.divider, true, true));
            // Runs on every view creation, including after a rotation of the retained fragment.
            ViewModel.ShowEnterPayeeNameCommand.Execute();
        }
    }

    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.EnterPayeeAddressFragment")]
    public class EnterPayeeAddressFragment : Fragments.FormFragment<EnterPayeeAddressViewModel>
    {
        #region FormFragment properties

        protected override int LayoutResource => Resource.Layout.fragment_enter_payee_address_form;
        #endregion

        #region AldevoFragment overrides
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // A null set means no restriction; each field gets its own filter, and fields missing
            // from the layout are skipped by the null check.
            if (this.ViewModel.AllowedCharacters != null)
            {
                view.FindViewById<FontEditText>(Resource.Id.payee_address)?.SetFilters(new[] { new AllowedCharactersFilter(this.ViewModel.AllowedCharacters) });
                view.FindViewById<FontEditText>(Resource.Id.payee_address_line2)?.SetFilters(new[] { new AllowedCharactersFilter(this.ViewModel.AllowedCharacters) });
                view.FindViewById<FontEditText>(Resource.Id.payee_city)?.SetFilters(new[] { new AllowedCharactersFilter(this.ViewModel.AllowedCharacters) });
                view.FindViewById<FontEditText>(Resource.Id.payee_state)?.SetFilters(new[] { new AllowedCharactersFilter(this.ViewModel.AllowedCharacters) });
                view.FindViewById<FontEditText>(Resource.Id.payee_zip_code)?.SetFilters(new[] { new AllowedCharactersFilter(this.ViewModel.AllowedCharacters) });
            }
            return view;
        }
        #endregion

    }

    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.EnterNameOnAccountFragment")]
    public class EnterNameOnAccountFragment : Fragments.StringFieldEntryFragment<EnterNameOnAccountViewModel>
    {
    }

    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.EnterAccountNumberFragment")]
    public class EnterAccountNumberFragment : Fragments.StringFieldEntryFragment<EnterAccountNumberViewModel>
    {
    }

    [MvxFragmentPresentation(typeof(AddPayeeWorkflowContainerViewModel), Resource.Id.fragment_container, false)]
    [Register("selvavan.droid.fragments.dashboard.billpay.EnterPayeePhoneNumberFragment")]
    public class EnterPayeePhoneNumberFragment : Fragments.NumberFieldEntryFragment<EnterPayeePhoneNumberViewModel>
    {
        #region Constants
        /// <summary>
        /// Regex character class of digits, parentheses and hyphen, used by the phone input filter.
        /// </summary>
        const string ALLOWED_PHONE_CHARS = @"[\d()-]";
        /// <summary>
        /// Length of a full "(555) 123-4567", fourteen characters.
        /// </summary>
        const int MAX_PHONE_LENGTH = 14;
        #endregion
        #region Private members
        CharacterLimitEditText phoneNumber;
        #endregion
        #region AldevoFragment overrides
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.phoneNumber = view.FindViewById<CharacterLimitEditText>(Resource.Id.field_control);
            // Unsubscribed in OnDestroyView so the handler does not outlive the view.
            this.phoneNumber.AfterTextChanged += this.AfterPhoneNumberChanged;
            this.phoneNumber.SetFilters(new IInputFilter[]{
                    new AllowedCharactersFilter(ALLOWED_PHONE_CHARS),
                    new InputFilterLengthFilter(MAX_PHONE_LENGTH)
                });
        }
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            this.phoneNumber.AfterTextChanged -= this.AfterPhoneNumberChanged;
        }
        #endregion
        private void AfterPhoneNumberChanged(object sender, AfterTextChangedEventArgs e)
        {
            var currentPhone = this.phoneNumber?.Text;

            // The handler detaches before assigning Text, since that assignment would fire
            // AfterTextChanged again and loop; it reattaches at the end.
            this.phoneNumber.AfterTextChanged -= this.AfterPhoneNumberChanged;

            var formattedPhone = FormatPhoneNumber(currentPhone);

            this.phoneNumber.Text = formattedPhone;
            // Moves the caret to the end, as the rewritten text replaces the old one.
            this.phoneNumber.SetSelection(this.phoneNumber.Text.Length);
            this.phoneNumber.AfterTextChanged += this.AfterPhoneNumberChanged;
        }

        /// <summary>
        /// The empty check uses the argument but the digits are read from the field's current text.
        /// Examples: "12345" gives "(123) 45", "1234567" gives "(123) 456-7", "5551234567" gives
        /// "(555) 123-4567", and 8 or 9 digits fall through to the last format, e.g. "12345678"
        /// gives "(123) 456-78".
        /// </summary>
        private string FormatPhoneNumber(string text)
        {
            if (text.Length == 0)
            {
                return string.Empty;
            }

            var digitsOnly = Regex.Replace(this.phoneNumber.Text, @"\D", "");
            var digitCount = digitsOnly.Length;

            if (digitCount <= 3)
            {
                return digitsOnly;
            }
            else if (digitCount <= 6)
            {
                return $"({digitsOnly.Substring(0, 3)}) {digitsOnly.Substring(3)}";
            }
            else if (digitCount == 7)
            {
                return $"({digitsOnly.Substring(0, 3)}) {digitsOnly.Substring(3, 3)}-{digitsOnly.Substring(6)}";
            }
            else if (digitCount > 10)
            {
                // Digits beyond ten are dropped, keeping the first ten.
                digitsOnly = digitsOnly.Substring(0, 10);
            }

            return $"({digitsOnly.Substring(0, 3)}) {digitsOnly.Substring(3, 3)}-{digitsOnly.Substring(6)}";
        }
    }

}
