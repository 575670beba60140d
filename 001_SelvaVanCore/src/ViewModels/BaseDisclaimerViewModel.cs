/*
 * Base view model for disclaimer screens: on initialization it sets a localized title, creates a
 * disabled Agree command and fetches disclaimers from the configuration service. If the fetch
 * succeeds, it enables the command, keeps the response and passes it to the subclass to build the
 * text.
 */
using SelvaVan.Core.Models.API.Configuration.Disclaimers;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.Utilities;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels
{
    public abstract class BaseDisclaimerViewModel : LoadableViewModel
    {
        protected readonly IConfigurationService _configurationService;

        protected BaseDisclaimerViewModel()
            : base()
        {
            // Resolved from the MvvmCross container in the constructor, so the service must be
            // registered before any subclass is created.
            _configurationService = MvvmCross.Platform.Mvx.Resolve<IConfigurationService>();
        }

        string _DisclaimerText;
        public string DisclaimerText
        {
            get
            {
                return _DisclaimerText;
            }

            set
            {
                SetProperty(ref _DisclaimerText, value);
            }
        }

        AsyncUserCommand _AgreeUserCommand = AsyncUserCommand.Default;
        public AsyncUserCommand AgreeUserCommand
        {
            get
            {
                return _AgreeUserCommand;
            }

            set
            {
                SetProperty(ref _AgreeUserCommand, value);
            }
        }

        /// <summary>
        /// Holds the disclaimer response from a successful fetch; it stays null if the fetch fails.
        /// </summary>
        Response AcceptanceResponse;
        public override async Task Initialize()
        {
            await base.Initialize();

            Title = "Contact Disclaimer".Localize();

            IsLoading = true;

            AgreeUserCommand = new AsyncUserCommand(DoAgreeCommand, "Agree".Localize());
            // Stays disabled unless the disclaimer fetch below succeeds.
            AgreeUserCommand.Enabled = false;

            var result = await Load
                .Get()
                .WithOptions(Load
                             .ProxyOptions
                             .EnabledLoadableProperty(this))
                .Call<Response>(_configurationService.GetDisclaimers);
            // On failure the response and text stay unset and the command stays disabled, but
            // IsLoading is still cleared below.
            if (result.IsSuccess == true)
            {
                AgreeUserCommand.Enabled = true;
                AcceptanceResponse = result.Value;
                SetDisclaimerText(AcceptanceResponse);
            }

            IsLoading = false;
        }

        /// <summary>
        /// Called only after a successful fetch, with the received response.
        /// </summary>
        protected abstract void SetDisclaimerText(Response disclaimerResponse);
        protected abstract Task DoAgreeCommand();
    }
}
