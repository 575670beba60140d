/*
 * Backs the screen for editing a bill payee's mailing address. Initialize fetches the state list
 * from the configuration service and sets the localized labels before handing over to the base
 * view model. Assigning payee copies its address into the five bound properties. Each property
 * setter recomputes whether the complete command is enabled, based on the required fields, the zip
 * pattern and a two-letter code found among the loaded state keys. DoUpdate writes the edited
 * values back onto the same payee object, sends it through UpdatePayee and then closes this view
 * model.
 */
using MvvmCross.Platform.Logging;
using MvvmCross.Core.Navigation;
using SelvaVan.Core.Models.API.BillPay.Payees;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.Models.API.BillPay;
using SelvaVan.Core.Services.API.BillPay;
using SelvaVan.Core.Constants;
using System.Text.RegularExpressions;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
    public class EditAddressViewModel : BaseEditPayeeViewModel, IAddressEntryViewModel
    {
        IConfigurationService _configurationService;

        string _address1, _address2, _city, _state, _zipCode;
        /// <summary>
        /// Keyed by state code; stays null until Initialize gets a successful state-list response,
        /// and while it is null ContinueButtonEnabled always returns false.
        /// </summary>
        public Dictionary<string, string> States;

        string _address1Hint;
        public string Address1Hint
        {
            get { return _address1Hint; }
            private set { this.SetProperty(ref _address1Hint, value); }
        }

        string _address2Hint;
        public string Address2Hint
        {
            get { return _address2Hint; }
            private set { this.SetProperty(ref _address2Hint, value); }
        }

        string _zipCodeHint;
        public string ZipCodeHint
        {
            get { return _zipCodeHint; }
            private set { this.SetProperty(ref _zipCodeHint, value); }
        }

        string _hintString;
        public string HintString
        {
            get { return _hintString; }
            private set { this.SetProperty(ref _hintString, value); }
        }

        /// <summary>
        /// Read fresh from the localized strings on each get rather than cached in a field, so no
        /// change notification is ever raised for it.
        /// </summary>
        public string StateHint
        {
            get { return StringServices.LocalizedString("Edit_State_Placeholder_Iso"); }
        }
        
        // values for placeholders to support multi-resx languages
        string _address1Placeholder;
        public string Address1Placeholder
        {
            get { return _address1Placeholder; }
            private set { this.SetProperty(ref _address1Placeholder, value); }
        }

        string _address2Placeholder;
        public string Address2Placeholder
        {
            get { return _address2Placeholder; }
            private set { this.SetProperty(ref _address2Placeholder, value); }
        }

        string _cityPlaceholder;
        public string CityPlaceholder
        {
            get { return _cityPlaceholder; }
            private set { this.SetProperty(ref _cityPlaceholder, value); }
        }

        string _statePlaceholder;
        public string StatePlaceholder
        {
            get { return _statePlaceholder; }
            private set { this.SetProperty(ref _statePlaceholder, value); }
        }

        string _zipCodePlaceholder;
        public string ZipCodePlaceholder
        {
            get { return _zipCodePlaceholder; }
            private set { this.SetProperty(ref _zipCodePlaceholder, value); }
        }
        
        /// <summary>
        /// Each assignment in the setter goes through a property setter, so each one reruns
        /// ContinueButtonEnabled; value must not be null, because its members are read directly.
        /// </summary>
        protected override BillPayee payee
        {
            get { return base.payee; }
            set
            {
                base.payee = value;

                Address1 = value.AddressLine1;
                Address2 = value.AddressLine2;
                City = value.City;
                State = value.State;
                ZipCode = value.ZipCode;
            }
        }

		public string Address1
		{
			get { return _address1; }
            set
            {
                this.SetProperty(ref _address1, value);
                CompleteUserCommand.Enabled = ContinueButtonEnabled();
            }
		}

		public string Address2
		{
			get { return _address2; }
			set
            {
                this.SetProperty(ref _address2, value);
                CompleteUserCommand.Enabled = ContinueButtonEnabled();
            }
		}

		public string City
		{
			get { return _city; }
            set
			{
                this.SetProperty(ref _city, value);
                CompleteUserCommand.Enabled = ContinueButtonEnabled();
            }
		}

        public string State
        {
            get
            {
                return _state;
            }
            set
            {
                // Null or blank values are kept as they are and anything else is upper-cased, so
                // "ca" is stored as "CA", which matches the upper-cased key lookup in
                // ContinueButtonEnabled.
                value = String.IsNullOrWhiteSpace(value) ? value : value.ToUpper();
                this.SetProperty(ref _state, value);
                CompleteUserCommand.Enabled = ContinueButtonEnabled();
            }
		}

		public string ZipCode
		{
			get { return _zipCode; }
			set
            {
                this.SetProperty(ref _zipCode, value);
                CompleteUserCommand.Enabled = ContinueButtonEnabled();
            }
		}
        
        /// <summary>
        /// The Title set here is replaced with a different localized string once Initialize runs.
        /// </summary>
        public EditAddressViewModel(IBillPayeeAccountsRepository repository, IConfigurationService service, IBillPayService billPayService)
            : base(billPayService, repository)
        {
            _configurationService = service;       
            Title = StringServices.LocalizedString("Edit_SubHeader_Address");
        }

        public async override Task Initialize()
        {
            // The state list is fetched before anything else so States is ready for validation; on
            // a failed response nothing is assigned and States keeps its previous value.
            var response = await Load.Get().WithOptions(Load.ProxyOptions
                .EnabledLoadableProperty(this))
                .Call(_configurationService.GetStateList);
            
            if(response.IsSuccess)
            {
                States = response.Value.Info;
            }

            Address1Placeholder = StringServices.LocalizedString(PlaceholderStrings.Address1);
            Address2Placeholder = StringServices.LocalizedString(PlaceholderStrings.Optional);
            CityPlaceholder = StringServices.LocalizedString(PlaceholderStrings.City);
            StatePlaceholder = StringServices.LocalizedString(PlaceholderStrings.State);
            ZipCodePlaceholder = StringServices.LocalizedString(PlaceholderStrings.ZipCode);

            Title = StringServices.LocalizedString(HeaderStrings.AddPayeePageTitleAddInfo);
            Subheader = StringServices.LocalizedString("Edit_SubHeader_Address");
            Header = StringServices.LocalizedString(HeaderStrings.AddPayeePageTitleAddInfo);
            HintString = StringServices.LocalizedString(CompleteSignupStrings.AllFieldsAreRequired);

            Address1Hint = FormStrings.NoSpecialCharacters;
            Address2Hint = FormStrings.Optional;
            UpdateUserCommand.Enabled = false;
            UpdateUserCommand.Title = StringServices.LocalizedString(StringKeys.ButtonTitles.update);

            // Base initialization runs last, after the state list and all the strings above are in
            // place.
            await base.Initialize();
        }
        
        protected override async Task DoUpdate()
        {
            // Only the leading character is upper-cased.
            // For example, "anaheim" becomes "Anaheim". Substring(0, 1) needs a non-empty City,
            // which ContinueButtonEnabled requires before the update is allowed.
            var firstLetter = City.Substring(0, 1);
            payee.AddressLine1 = Address1;
            payee.AddressLine2 = Address2;
            payee.City = firstLetter.ToUpper() + this.City.Substring(1);
            // State is already upper-cased by its setter, so this call leaves a value that passed
            // validation unchanged.
            payee.State = State.ToUpper();
            payee.ZipCode = ZipCode;
            // The fields are written onto the existing payee object, so they stay changed on it
            // whatever UpdatePayee does; closing happens only after the update's await completes.
            await UpdatePayee(payee);
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Address2 is not checked because it is optional. For example, Address1 "1 Main St", City
        /// "Reno", State "NV", a zip matching ZipCodeExtended and an "NV" key in States returns
        /// true; State "Nev", or an empty States, returns false.
        /// </summary>
        bool ContinueButtonEnabled()
        {
            if (!String.IsNullOrWhiteSpace(Address1)
                && !String.IsNullOrWhiteSpace(City)
                && !String.IsNullOrWhiteSpace(State)
                && !String.IsNullOrWhiteSpace(ZipCode)
                && Regex.IsMatch(ZipCode, RegexStrings.ZipCodeExtended))
            {
                // Only a two-character state code passes; any other length disables the button,
                // even when that value is in States.
                if (State.Length == 2)
                {
                    if(States != null)
                    {
                        if (States.Count > 0)
                        {
                            // The key comparison uses string.Equals, so it is case-sensitive: a
                            // key stored as "nv" never matches, because State is compared in upper
                            // case.
                            return States.Where(state => state.Key.Equals(State.ToUpper())).Count() > 0;
                        }
                    }
                }   
            }
            // Every failed check falls through to here, including a null or empty States.
            return false;
        }

    }
}
