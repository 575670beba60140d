/*
 * Builds label/value rows for an account detail screen. The base class holds a name and a value,
 * and it shows a loading placeholder in place of an empty value. On Initialize, each subclass
 * first sets its label key and a localized "fetching" message. It then loads configuration through
 * the shared loader and overwrites Value with the fetched text.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public class AccountInfoViewModel: LoadableViewModel
	{
		public AccountInfoViewModel ()
		{
		}

		public AccountInfoViewModel (string name, string value)
		{
			Name = name;
			Value = value;
		}

		private string _name;
		public string Name {
			get { return _name; }
			set { SetProperty (ref _name, value, nameof (Name)); }
		}

		private string _value;
		public string Value {
			get { return _value; }
			// Null or empty input is stored as "Loading...", so a row never shows blank text.
			// Assigning an empty string from a failed lookup also shows this placeholder.
			set { SetProperty (ref _value, String.IsNullOrEmpty (value) ? string.Concat ("Loading", "...") : value,nameof (Value) ); }
		}
	}

	public class RoutingNumberRowViewModel : AccountInfoViewModel
	{
		private readonly IConfigurationRepository _configService;

		public RoutingNumberRowViewModel(IConfigurationRepository configService)
		{
			_configService = configService;
		}

		public async override Task Initialize ()
		{
			await base.Initialize ();
			Name = ShareAccountDetailKeys.AccountRoutingNumber;
			Value = Services.StringServices.LocalizedString (CommonKeys.FetchingAldevoAddressRouting);
			// If the fetch fails, Value keeps the localized fetching message set above.
			var response = await Utilities.Load.Get().Call(_configService.FetchPublicConfig, false);
			if (response.IsSuccess)
			{
				Value = response.Value.AldevoRouting;
			}
		}
	}

	public class AddressRowViewModel : AccountInfoViewModel
	{
		private readonly IConfigurationRepository _configRepo;

		public AddressRowViewModel(IConfigurationRepository configRepo)
		{
			_configRepo = configRepo;
		}

		public async override Task Initialize ()
		{
			await base.Initialize ();
			Value = Services.StringServices.LocalizedString (CommonKeys.FetchingAldevoAddress);
			Name = ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber;
			var publicConfig = await Utilities.Load.Get().Call(_configRepo.FetchPublicConfig, false);
			// The second fetch starts only after the first one completes. Each result is checked
			// on its own, so one failure does not discard the other.
			var phoneNumber = await Utilities.Load.Get().Call(_configRepo.GetPhoneNumber, false);

			var address = "";
			var phonenumber = "";
			if (publicConfig.IsSuccess) {
				address = publicConfig.Value.AldevoAddress; 
			}
			if (phoneNumber.IsSuccess) {
				phonenumber = phoneNumber.Value.CustomerCare; 
			}
			// A failed fetch leaves its part empty, giving for example "Call  or visit a branch
			// located at " followed by the address.
			Value = "Call " + phonenumber + " or visit a branch located at " + address;
		}
	}
}
