/*
 * Collects a payee's street address during the add-payee bill pay workflow and decides when the
 * continue command may be used. Each editable field's setter stores the value and then recomputes
 * CompleteUserCommand.Enabled through CalculateEnabledState, so the command follows the input as
 * it changes. Initialize loads a dictionary of states from the configuration service, and that
 * dictionary narrows which state codes are accepted. DoNext copies the fields into
 * AddPayeeContainer.Current and moves to the name-on-account step. DoPreviousAsync publishes a
 * ClearReviewMessage and then returns to the payee name step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.BillPay.StateList;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
    [Analytics("Bill Pay - Payee Address", "Bill Pay")]
    public class EnterPayeeAddressViewModel : BillPayWorkflowViewModel, IAddressEntryViewModel, ILoadableViewModel
    {
        /// <summary>
        /// Counts the workflow steps finished before this one. The constructor divides it by
        /// ReviewAddPayeeViewModel.TotalSteps to get the starting progress fraction.
        /// </summary>
        private static readonly int PreviousStep = 2;
        private readonly IConfigurationService _service;
        /// <summary>
        /// Keyed by state code. It stays null until Initialize gets a successful response, and
        /// while it is null or empty CalculateEnabledState skips the membership check.
        /// </summary>
        public Dictionary<string, string> States;

        public string StateHint => StringServices.LocalizedString(ResourceStrings.Hint_State);
        
        private string _Address1;
        public string Address1
        {
            get => _Address1;
            set
            {
                SetProperty(ref _Address1, value);
                CompleteUserCommand.Enabled = CalculateEnabledState();
            }
        }

        private string _Address2;
        public string Address2
        {
            get => _Address2;
            set
            {
                SetProperty(ref _Address2, value);
                CompleteUserCommand.Enabled = CalculateEnabledState();
            }
        }

        private string _City;
        public string City
        {
            get => _City;
            set
            {
                SetProperty(ref _City, value);
                CompleteUserCommand.Enabled = CalculateEnabledState();
            }
        }

        private string _State;
        public string State
        {
            get => _State;
            set
            {
                // Non-blank input is upper-cased, so "ny" is stored as "NY" and can match the
                // upper-case lookup in CalculateEnabledState. Null or blank values are stored
                // unchanged.
                value = string.IsNullOrWhiteSpace(value) ? value : value.ToUpper();
                SetProperty(ref _State, value);
                CompleteUserCommand.Enabled = CalculateEnabledState();
            }
        }

        private string _ZipCode;
        public string ZipCode
        {
            get => _ZipCode;
            set
            {
                SetProperty(ref _ZipCode, value);
                CompleteUserCommand.Enabled = CalculateEnabledState();
            }
        }

        private string _Address1Hint;
        public string Address1Hint
        {
            get => _Address1Hint;
            private set => SetProperty(ref _Address1Hint, value);
        }

        private string _Address2Hint;
        public string Address2Hint
        {
            get => _Address2Hint;
            private set => SetProperty(ref _Address2Hint, value);
        }
        
        private string _ZipCodeHint;
        public string ZipCodeHint
        {
            get => _ZipCodeHint;
            private set => SetProperty(ref _ZipCodeHint, value);
        }
        
        private string _Address1Placeholder;
        public string Address1Placeholder
        {
            get => _Address1Placeholder;
            private set => SetProperty(ref _Address1Placeholder, value);
        }

        private string _Address2Placeholder;
        public string Address2Placeholder
        {
            get => _Address2Placeholder;
            private set => SetProperty(ref _Address2Placeholder, value);
        }

        private string _CityPlaceholder;
        public string CityPlaceholder
        {
            get => _CityPlaceholder;
            private set => SetProperty(ref _CityPlaceholder, value);
        }

        private string _StatePlaceholder;
        public string StatePlaceholder
        {
            get => _StatePlaceholder;
            private set => SetProperty(ref _StatePlaceholder, value);
        }

        private string _ZipCodePlaceholder;
        public string ZipCodePlaceholder
        {
            get => _ZipCodePlaceholder;
            private set => SetProperty(ref _ZipCodePlaceholder, value);
        }

        public bool _IsLoading;
        public bool IsLoading
        {
            get => _IsLoading;
            set => SetProperty(ref _IsLoading, value);
        }
        
        public EnterPayeeAddressViewModel(IConfigurationService service)
        {
            _service = service;
            
            Title = StringServices.LocalizedString(ResourceStrings.Title_AddNewPayee);
            Header = StringServices.LocalizedString(ResourceStrings.Header_EnterPayeeAddress);
            Subheader = StringServices.LocalizedString(ResourceStrings.Subheader_EnterPayeeAddress);
            
            Address1Placeholder = StringServices.LocalizedString(ResourceStrings.Hint_StreetAddress);
            Address1Hint = FormStrings.NoSpecialCharacters;
            Address2Placeholder = StringServices.LocalizedString(ResourceStrings.Hint_StreetAddress2);
            Address2Hint = FormStrings.Optional;
            CityPlaceholder = StringServices.LocalizedString(ResourceStrings.Hint_City);
            StatePlaceholder = StringServices.LocalizedString(ResourceStrings.Hint_State);
            ZipCodePlaceholder = StringServices.LocalizedString(ResourceStrings.Hint_ZipCode);

            // The cast to double keeps this from being integer division. For example, if
            // TotalSteps were 5, the result would be 2 / 5 = 0.4 rather than 0.
            InitialProgress = (double) PreviousStep / ReviewAddPayeeViewModel.TotalSteps;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Runs the state-list request through the Load helper, which passes its cancellation
            // token to GetStateList. The options bind the loading state to this view model as a
            // loadable property source.
            var response = await Load.Get()
                .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                .Call(ct => _service.GetStateList(ct));
            
            // If the call fails, States keeps its previous value, so validation relies on the
            // format checks alone. CalculateEnabledState is not rerun here, so a newly loaded list
            // only affects the command on the next field change.
            if (response.IsSuccess)
            {
                States = response.Value.Info;
            }
        }
        
        protected override async Task DoPreviousAsync()
        {
            // Notifies messenger subscribers before navigating back to the payee name step.
            _messengerService.Publish(new ClearReviewMessage(this, 1, -1));
            await NavigateTo<EnterPayeeNameViewModel>(WorkflowViewModel.HintPrevious);
        }

        protected override Task DoNext()
        {
            // Stores the address in the shared AddPayeeContainer.Current so later steps can read
            // it. Address2 may be null or blank, because validation never checks it.
            AddPayeeContainer.Current.PayeeAddress = new ReviewAddPayeeViewModel.PayeeAddressMessagePayload { Address1 = Address1, Address2 = Address2, City = City, State = State, Zip = ZipCode };
            return NavigateTo<EnterNameOnAccountViewModel>(WorkflowViewModel.HintNext);
        }

        /// <summary>
        /// Any failed check returns false. Address1, City, State and ZipCode must be non-blank,
        /// ZipCode must be one or more digits, and State must be exactly two characters. For
        /// example, "12345" passes but "12345-6789" fails the digit pattern.
        /// </summary>
        private bool CalculateEnabledState()
        {
            if (string.IsNullOrWhiteSpace(Address1))
                return false;
            
            if (string.IsNullOrWhiteSpace(City))
                return false;
            
            if (string.IsNullOrWhiteSpace(State))
                return false;
            
            if (string.IsNullOrWhiteSpace(ZipCode))
                return false;
            
            if (!Regex.IsMatch(ZipCode, @"^[0-9]+$")) 
                return false;

            if (State.Length != 2)
                return false;
            
            // With no state list available, the format checks alone decide, so any two-character
            // code such as "ZZ" enables the command.
            if (States == null || States.Count == 0) 
                return true;
            
            // Enabled only when some key equals the upper-cased code exactly. String.Equals is
            // case-sensitive, so a key stored in lower case never matches.
            return States.Where(state => state.Key.Equals(State.ToUpper())).Count() > 0;
        }
    }
}
