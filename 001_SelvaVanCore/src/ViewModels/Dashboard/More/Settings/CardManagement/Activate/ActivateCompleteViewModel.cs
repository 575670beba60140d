using System.Threading.Tasks;
using SelvaVan.Core.Models.API.CardManagement;
using SelvaVan.Core.Models.API.CardManagement.Activate;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Configuration;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    /// <summary>
    /// Ends the activation flow with the server's answer: it shows the success message and, for a
    /// card that is used with a PIN (debit or ATM), offers the call to set one.
    /// </summary>
    [Analytics("Activate - Success", "Activate Card")]
    public class ActivateCompleteViewModel : SuccessViewModel
    {
        private readonly IConfigurationService _configService;
        private readonly ActivatedCardInfo _info;

        public ActivateCompleteViewModel(IConfigurationService configService, ActivatedCardInfo info) : base()
        {
            _configService = configService;
            _info = info;
            Message = StringServices.LocalizedString("ActivateCard_SuccessMessage");
            _delay = SuccessParameters.StandardDelay;
        }

        public override async Task Initialize()
        {
            if (_info != null && (_info.ActivatedCardType == CardInfoType.Debit || _info.ActivatedCardType == CardInfoType.VisaDebitCard || _info.ActivatedCardType == CardInfoType.MasterCardDebitCard || _info.ActivatedCardType == CardInfoType.ATM))
            {
                var phoneNumber = await Utilities.Load.Get().Call(_configService.GetPhoneNumber);
                if (phoneNumber.IsSuccess)
                {
                    await _navigationService.Navigate<NeedAPINViewModel, CallDialogParameters>(new CallDialogParameters(phoneNumber.Value.CustomerCare));
                }
            }

            await base.Initialize();
        }
    }
}
