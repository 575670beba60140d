/*
 * Shows the details of one ATM location and lets the user open it in a maps app. Location is set
 * either by MvvmCross navigation through Prepare or by the constructor that takes a LocationInfo.
 * That constructor resolves the link service from the container. The display properties all read
 * straight from Location. The maps command records an analytics event and then passes the same
 * Location to the link service.
 */
namespace SelvaVan.Core.ViewModels.ATMLocator
{
	using System.Collections.Generic;
	using ViewModels;
	using Services;
	using Models.API.ATMLocator;
	using static Services.StringServices;
	using MvvmCross.Platform;

	public class ATMDetailParameters
	{
		public LocationInfo LocationInfo;

		public ATMDetailParameters(LocationInfo locationInfo)
		{
			LocationInfo = locationInfo;
		}
	}

	[Analytics("ATM Location Detail", "ATM Finder")]
	public class ATMDetailViewModel : BaseViewModel,
	MvvmCross.Core.ViewModels.IMvxViewModel<ATMDetailParameters>
	{
		IExternalLinkService linkService;
		private LocationInfo _location;

		public override string HelpKey => "HelpATMDetail";

		public LocationInfo Location
		{
			get
			{
				return _location;
			}
			set
			{
				SetProperty(ref _location, value);
			}
		}

		/// <summary>
		/// This is rebuilt from Location on every read, so Location must be set before it is bound.
		/// For example, city Austin, state TX and zip 78701 give "Austin, TX 78701".
		/// </summary>
		public string CityStateZip => Location.City + ", " + Location.State + " " + Location.ZipCode;

		public string Name => Location.Name;

		public string Distance => Location.Distance;

		public string Address => Location.AddressLine;

		public IList<string> Services => Location.Services;

		private UserCommand _openInMapsUserCommand;
		public UserCommand OpenInMapsUserCommand
		{
			get { return _openInMapsUserCommand; }
			set { SetProperty(ref _openInMapsUserCommand, value); }
		}

		public ATMDetailViewModel(IExternalLinkService linkService)
		{
			this.linkService = linkService;

			OpenInMapsUserCommand = new UserCommand(ExecuteOpenInMapsCommand,
				LocalizedString("OpenInMapsButtonText"),
				enabled: true,
				hidden: false);

			Title = LocalizedString("ATMFinderUpperCase");
		}

		/// <summary>
		/// Chains to the main constructor with a link service taken from the MvvmCross container,
		/// so IExternalLinkService must already be registered there.
		/// </summary>
		public ATMDetailViewModel(LocationInfo location) : this(Mvx.Resolve<IExternalLinkService>())
		{
			Location = location;
		}

		/// <summary>
		/// MvvmCross calls this with the navigation parameter. It replaces Location through
		/// SetProperty, the same path the constructor uses.
		/// </summary>
		public void Prepare(ATMDetailParameters parameter)
		{
			Location = parameter.LocationInfo;
		}

		private void ExecuteOpenInMapsCommand()
		{
			_analyticsService.SendEvent("ATM Location Detail", "ATM Finder", null, null);
			linkService.OpenInMaps(Location);
		}
	}
}
