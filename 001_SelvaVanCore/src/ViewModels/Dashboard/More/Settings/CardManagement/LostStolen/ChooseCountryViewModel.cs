/*
 * Drives the current-region step of the lost or stolen card report, letting the user pick a
 * country from a searchable list. Countries come from the card management service and fill
 * SearchValues, keyed by country code. A selection stores the country name and code in the shared
 * LostStolenContainer.Current for later steps and advances the progress bar. Next goes to state
 * selection for the code "US" and to the PIN-compromised step otherwise.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Messages;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.CardManagement.Countries;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.CardManagement;
using SelvaVan.Core.ViewModels.Table;
using Conditions;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dialogs;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee;
using System.Runtime.CompilerServices;
using SelvaVan.Core.Services.API;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
	[Analytics("Lost Stolen Region", "Report Lost or Stolen")]
    public class ChooseCountryViewModel : ListSearchViewModel, IReloadableViewModel
    {
        private readonly ICardManagementService _cardManagementService;
        private readonly IAlertService _alertService;

        public int CharacterLimit => 100;

        /// <summary>
        /// This screen's position in the report; progress is shown as Step over
        /// ReviewLostStolenCardViewModel.TotalSteps.
        /// </summary>
        public int Step = 6;

        public ChooseCountryViewModel(ICardManagementService cardManagementService, IAlertService alertService)
        {
            _cardManagementService = cardManagementService;
            Title = StringServices.LocalizedString("Card");
            Subheader = StringServices.LocalizedString("Tap the Country you are currently in");
            _alertService = alertService;

            Header = StringServices.LocalizedString("Current Region");
            CancelUserCommand.Title = StringServices.LocalizedString("Cancel Report");
            InitialProgress = (double)Step / ReviewLostStolenCardViewModel.TotalSteps;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // The country list is loaded only after base initialization has finished.
            await ReloadViewModel();
        }

        protected override void HandleSelection(NameValueRowViewModel vm)
        {
            base.HandleSelection(vm);

            // Choosing a country moves progress on by one step, to Step + 1.
            Progress = (double)(Step + 1) / ReviewLostStolenCardViewModel.TotalSteps;
            LostStolenContainer.Current.Country = vm.Name;
            LostStolenContainer.Current.CountryCode = vm.Value;
            Value = vm.Name;
            CodeValue = vm.Value;
        }

        protected override async Task DoNext()
        {
            await base.DoNext();

            // CodeValue is set in HandleSelection, so the route depends on the country picked.
            if (CodeValue.Equals("US"))
                await NavigateTo<ChooseStateViewModel>(HintNext);
            else
				await NavigateTo<PINCompromisedViewModel>(HintNext);
        }

        protected override Task DoPreviousAsync()
        {
			// Back publishes a ClearReviewMessage with 3 and jumps straight to
			// ChooseLocationViewModel instead of popping a single screen.
			_messengerService.Publish(new ClearReviewMessage(this, 3));
			_navigationService.ChangePresentation(new JumpToWorkflowStepPresentationHint(typeof(ChooseLocationViewModel), true, false));
			return Task.CompletedTask;
        }

		#region IReloadableViewModel

		public async Task ReloadViewModel()
		{
			var countries = await Utilities.Load.Get().WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_cardManagementService.GetCountries);
			// If the call fails, SearchValues is left as it was.
			if (countries.IsSuccess)
			{
				foreach (var country in countries.Value.Countries)
					SearchValues[country.CountryCode] = country.CountryName;
			}
		}

		#endregion
    }
}
