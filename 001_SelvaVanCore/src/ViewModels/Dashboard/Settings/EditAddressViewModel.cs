/*
 * Backs a form for editing a postal address and a flag for whether mail goes to it. Prepare
 * receives an AddressInfo and stores it, so each field setter both raises a change notification
 * and writes the value into that object. After every write, the submit command's Enabled is
 * recomputed from AddressInfo.IsValid. Submitting posts the object through the settings service;
 * on success it logs an analytics event, closes the view and, only if closing succeeded,
 * broadcasts that personal info changed.
 */
using SelvaVan.Core.Models.API.Settings;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Settings;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings;
using MvvmCross.Plugins.Location;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Utilities;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    [Analytics("Settings - Update Address", "Settings")]
    public class EditAddressViewModel : LoadableViewModel, IAddressEntryViewModel, IFormViewModel, IMvxViewModel<ObjectParameter<AddressInfo>>
    {
        private string _Address1;
        private string _Address2;
        private string _City;
        public string _State;
        private string _ZipCode;
        private bool _SendAldevoMailToAddress;
        private ISettingsService _settingsService;
        /// <summary>
        /// Assigned only in Prepare, and every property setter dereferences it, so Prepare must run
        /// before any setter or that setter throws a NullReferenceException.
        /// </summary>
        private AddressInfo AddressData;

        public string Address1
        {
            get => _Address1;
            set
            {
                SetProperty(ref _Address1, value);
                AddressData.Address1 = Address1;
                UpdateCompleteUserCommand();
            }
        }

        public string Address1Hint => FormStrings.NoSpecialCharacters;

        public string Address1Placeholder =>
            StringServices.LocalizedString("Address1Placeholder");

        public string StateHint => StringServices.LocalizedString("StateHint");

        public string SendMailTitle => StringServices.LocalizedString("SendMailTitle");

        public override string HelpKey => "Help_Update_Address_Update";

        public string Address2
        {
            get => _Address2;
            set
            {
                SetProperty(ref _Address2, value);
                AddressData.Address2 = Address2;
                UpdateCompleteUserCommand();
            }
        }

        public string Address2Hint => FormStrings.Optional;

        public string Address2Placeholder =>
            StringServices.LocalizedString("Address2Placeholder");

        public string City
        {
            get => _City;
            set
            {
                SetProperty(ref _City, value);
                AddressData.City = City;
                UpdateCompleteUserCommand();
            }
        }

        public string CityPlaceholder => StringServices.LocalizedString("CityPlaceholder");

        /// <summary>
        /// The setter goes through SetProperty so a bound view picks up the new command instance
        /// that Prepare puts in place of the default one.
        /// </summary>
        public AsyncUserCommand CompleteUserCommand
        {
            get { return _CompleteUserCommand; }
            set
            {
                SetProperty(ref _CompleteUserCommand, value);
            }
        }

        public string Header => StringServices.LocalizedString("Header");

        public string Subheader => StringServices.LocalizedString("Subheader");

        public string StatePlaceholder =>
            StringServices.LocalizedString("StatePlaceholder");

        public string State
        {
            get => _State;
            set
            {
                SetProperty(ref _State, value);
                AddressData.State = State;
                UpdateCompleteUserCommand();
            }
        }

        public string ZipCode
        {
            get => _ZipCode;
            set
            {
                SetProperty(ref _ZipCode, value);
                AddressData.ZipCode = ZipCode;
                UpdateCompleteUserCommand();
            }
        }

        public string ZipCodeHint => "";

        public string ZipCodePlaceholder =>
            StringServices.LocalizedString("ZipCodePlaceholder");

        public bool SendAldevoMailToAddress
        {
            get => _SendAldevoMailToAddress;
            set
            {
                SetProperty(ref _SendAldevoMailToAddress, value);
                AddressData.IsMailingAddress = value;
                UpdateCompleteUserCommand();
            }
        }

        /// <summary>
        /// Each assignment below copies a stored value back through its setter, which writes the
        /// same value into AddressData and re-runs the Enabled check.
        /// </summary>
        public void Prepare(ObjectParameter<AddressInfo> parameter)
        {
            AddressData = parameter.Object;
            Title = StringServices.LocalizedString("HeaderTitle");

            SendAldevoMailToAddress = AddressData.IsMailingAddress;
            Address1 = AddressData.Address1;
            State = AddressData.State;
            City = AddressData.City;
            ZipCode = AddressData.ZipCode;

            // Created after the property assignments above, so those setters skip the Enabled
            // update while CompleteUserCommand is still the default; it starts disabled, and the
            // async command runs one execution at a time, which blocks double submits.
            CompleteUserCommand = new AsyncUserCommand(CompleteUserFromCommand,
                    StringServices.LocalizedString("CompleteActionText"))
            {
                Enabled = false
            };

            // Assigned after the command exists, so this setter's call to
            // UpdateCompleteUserCommand sets the new command's Enabled from AddressData.IsValid.
            // For example, a stored address that is already valid leaves submit enabled as soon as
            // the form opens, replacing the Enabled = false above.
            Address2 = AddressData.Address2;
        }

        /// <summary>
        /// Resolved from the MvvmCross container when the instance is constructed, so IMvxMessenger
        /// must be registered before this view model is created.
        /// </summary>
        private IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger>();
        private AsyncUserCommand _CompleteUserCommand = AsyncUserCommand.Default;

        public EditAddressViewModel(ISettingsService service)
        {
            _settingsService = service;
        }

        /// <summary>
        /// Only a null command is skipped; any non-null command is updated, including the default
        /// instance held before Prepare creates the real one.
        /// </summary>
        private void UpdateCompleteUserCommand()
        {
            if (CompleteUserCommand == null)
            {
                return;
            }
            CompleteUserCommand.Enabled = AddressData.IsValid;
        }

        private async Task CompleteUserFromCommand()
        {
            // Set before the request is sent and not reset when the call returns an error, so it
            // stays true after a failed submit.
            AddressData.IsChanged = true;
            var result = await Load.Post(
                                new Models.API.Settings.UpdateAddress.Request(this.AddressData))
                 .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                 .Call<Models.API.BooleanResponse>(_settingsService.UpdateAddress);
            // On an error result nothing else happens here: the view stays open with the entered
            // values, and the command can be run again.
            if (!result.IsError)
            {
                _analyticsService.SendEvent("Settings", "Update Address", null, null);
                // Close reports whether the view was actually closed, and the message is published
                // only in that case, so listeners refresh only once the edit screen is gone.
                if (await _navigationService.Close(this))
                {
                    _messenger.Publish(new PersonalInfoUpdatedMessage(this));
                }
            }
        }
    }
}
