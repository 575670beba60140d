/*
 * Builds the settings screen that shows a user's addresses, phone numbers and email addresses as
 * tappable name/value rows grouped into sections. Initialize and each PersonalInfoUpdatedMessage
 * both run LoadData, which fetches personal info from the settings repository, rebuilds Sections
 * and raises a change for HelpKey. Three nested row types each keep their underlying model object
 * next to a localized label. RowSelectedCommand uses a row's type to choose the edit screen and
 * hands that object to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelvaVan.Core.Models.API.Settings;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Platform;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
	[Analytics ("My Info", "Settings")]
	public class PersonalInfoViewModel : LoadableViewModel
	{
		private ISettingsRepository _settings;

		public PersonalInfoViewModel (ISettingsRepository settings)
		{
			this._settings = settings;
			this.Sections = new ObservableCollection<SectionViewModel<NameValueRowViewModel>> ();
			this.Title = StringServices.LocalizedString ("SETTINGS_PERSONAL_INFO");
			// _messenger is set by its field initializer, which runs before this constructor body,
			// so it is ready here.
			this._subscriptionToken = _messenger.Subscribe<PersonalInfoUpdatedMessage> (InfoUpdated);
		}

		public override async Task Initialize ()
		{
			// The base initialization is awaited before the first load, so it finishes before any
			// data is requested.
			await base.Initialize ();

            await this.LoadData();
        }

        public class AddressRowViewModel : NameValueRowViewModel
        {
            public readonly AddressInfo Info;

            /// <summary>
            /// The base gets an empty name, and only Primary and Alternate set a label, so any
            /// other address type would keep the empty name.
            /// </summary>
            public AddressRowViewModel(AddressInfo info)
                : base("", info.FormattedAddress, false, Image.ArrowRight)
            {
                if (info.MailingAddressType == MailingAddressType.Primary)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_ADDRESS_HOME");
                else if (info.MailingAddressType == MailingAddressType.Alternate)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_ADDRESS_WORK");

                this.Info = info;
            }
        }

        public class EmailAddressRowViewModel : NameValueRowViewModel
        {
            public readonly EmailInfo Info;

            /// <summary>
            /// Same pattern as addresses: the label starts empty and only Primary (home) or
            /// Alternate (work) replaces it.
            /// </summary>
            public EmailAddressRowViewModel(EmailInfo info)
                : base("", info.EmailAddress, false, Image.ArrowRight)
            {
                if (info.EmailAddressType == EmailAddressType.Primary)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_EMAIL_HOME");
                else if (info.EmailAddressType == EmailAddressType.Alternate)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_EMAIL_WORK");

                this.Info = info;
            }
        }

        public class PhoneRowViewModel : NameValueRowViewModel
        {
            public readonly PhoneInfo Info;

            /// <summary>
            /// Any PhoneType other than Work or Mobile, including values not listed here, falls
            /// through to the home label, so every phone row gets a name.
            /// </summary>
            public PhoneRowViewModel(PhoneInfo info)
                : base("", info.PhoneNumber, false, Image.ArrowRight)
            {
                if (info.PhoneType == SelvaVan.Core.Models.API.Settings.PhoneType.Work)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_TELEPHONE_WORK");
                else if (info.PhoneType == SelvaVan.Core.Models.API.Settings.PhoneType.Mobile)
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_TELEPHONE_CELLULAR");
                else
                    Name = StringServices.LocalizedString("SETTINGS_TABLETILE_TELEPHONE_HOME");

                this.Info = info;
            }
        }

        ObservableCollection<SectionViewModel<NameValueRowViewModel>> _sections = new ObservableCollection<SectionViewModel<NameValueRowViewModel>> ();

		public ObservableCollection<SectionViewModel<NameValueRowViewModel>> Sections {
			get { return _sections; }
			set { SetProperty (ref _sections, value); }
		}

		/// <summary>
		/// A new command object is built each time this property is read. The row is tested against
		/// the three nested row types in turn. The model object of the matching row is wrapped with
		/// ObjectParameter.Of and passed to the matching edit screen. A row of none of these types,
		/// such as a plain NameValueRowViewModel, does nothing.
		/// </summary>
		public ICommand RowSelectedCommand {
			get { return new MvxCommand<NameValueRowViewModel> (rowViewModel => {
				if (rowViewModel is AddressRowViewModel address)
					_navigationService.Navigate<EditAddressViewModel, ObjectParameter<AddressInfo>> (ObjectParameter.Of (address.Info));
				else if (rowViewModel is EmailAddressRowViewModel email)
					_navigationService.Navigate<EditEmailAddressViewModel, ObjectParameter<EmailInfo>> (ObjectParameter.Of (email.Info));
				else if (rowViewModel is PhoneRowViewModel phone)
					_navigationService.Navigate<EditPhoneNumberViewModel, ObjectParameter<PhoneInfo>> (ObjectParameter.Of (phone.Info));
			}); }
		}

		/// <summary>
		/// Keeping the token in a field holds the subscription reachable for as long as this view
		/// model lives.
		/// </summary>
		MvxSubscriptionToken _subscriptionToken = null;
		IMvxMessenger _messenger = Mvx.Resolve<IMvxMessenger> ();

		/// <summary>
		/// The messenger calls a void handler, so this runs without being awaited. Each update
		/// message drops the cached personal data and starts a fresh load.
		/// </summary>
		public async void InfoUpdated (PersonalInfoUpdatedMessage message)
		{
			_settings.InvalidateCache ();
			await LoadData ();
		}

        async Task LoadData()
        {
            var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_settings.FetchPersonalInfo, false);
            // Sections are cleared before success is checked, so a failed fetch leaves the screen
            // with no sections rather than stale rows.
            Sections.Clear();
            if (response.IsSuccess)
            {
                var addressSection = AddressSectionForPersonalInfo(response.Value.Info);
                var phoneNumberSection = PhoneSectionForPersonalInfo(response.Value.Info);
                var emailSection = EmailSectionForPersonalInfo(response.Value.Info);
                // Sections are added in the fixed order address, phone, email, and any section
                // with no rows is left out. For example, a user with two phone numbers and no
                // qualifying addresses or emails gets a single phone section with two rows.
                if (addressSection.Items.Count > 0)
                    Sections.Add(addressSection);
                if (phoneNumberSection.Items.Count > 0)
                    Sections.Add(phoneNumberSection);
                if (emailSection.Items.Count > 0)
                    Sections.Add(emailSection);
            }
            // This runs whether the fetch succeeded or failed.
            RaisePropertyChanged(() => HelpKey);
        }

        SectionViewModel<NameValueRowViewModel> AddressSectionForPersonalInfo(PersonalInfo info)
        {
            var items = new List<NameValueRowViewModel>();
            foreach (var item in info.Addresses)
            {
                // Only primary (home) and alternate (work) addresses become rows, so every AddressRowViewModel gets one
                // of the two names set in its constructor.
                if (item.MailingAddressType == MailingAddressType.Primary || item.MailingAddressType == MailingAddressType.Alternate)
                    items.Add(new AddressRowViewModel(item));
            }

            return new SectionViewModel<NameValueRowViewModel>(items, StringServices.LocalizedString("SETTINGS_TABLETILE_ADDRESSINFO"));
        }

        SectionViewModel<NameValueRowViewModel> EmailSectionForPersonalInfo(PersonalInfo info)
        {
            var items = new List<NameValueRowViewModel>();
            foreach (var item in info.EmailAddresses)
            {
                // Only primary and alternate emails become rows, so every EmailAddressRowViewModel
                // gets a home or work label from its constructor.
                if (item.EmailAddressType == EmailAddressType.Primary || item.EmailAddressType == EmailAddressType.Alternate)
                    items.Add(new EmailAddressRowViewModel(item));
            }

            return new SectionViewModel<NameValueRowViewModel>(items, StringServices.LocalizedString("SETTINGS_TABLETILE_EMAILINFO"));
        }

        SectionViewModel<NameValueRowViewModel> PhoneSectionForPersonalInfo(PersonalInfo info)
        {
            var items = new List<NameValueRowViewModel>();
            foreach (var item in info.PhoneNumbers)
            {
                // Phone numbers are not filtered, so every entry becomes a row, and its
                // constructor always assigns a label.
                items.Add(new PhoneRowViewModel(item));
            }

            return new SectionViewModel<NameValueRowViewModel>(items, StringServices.LocalizedString("SETTINGS_TABLETILE_PHONEINFO"));
        }

        /// <summary>
        /// The key is fixed, yet LoadData still raises a change for it after each load.
        /// </summary>
        public override string HelpKey { get { return "Global_Help-PersonalInfo"; } }
    }
}
