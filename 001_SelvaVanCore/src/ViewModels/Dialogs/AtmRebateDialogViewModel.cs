/*
 * Loads the user's ATM rebate figures when the dialog starts and turns them into the dialog's
 * title, description and OK button text. Start awaits the repository call, then fills the bound
 * properties either from the returned info or with an unavailable message. FormatDate supplies the
 * ordinal date used in the as-of text, and DoAction closes the dialog before running the base
 * action.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.CardManagement.AtmRebate;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    [Analytics("Your ATM Rebate", "Settings")]
    public class AtmRebateDialogViewModel : DialogViewModel
    {
        readonly ICardManagementRepository _cardManagementRepo;
        private readonly IPlatformInfoService _platformService;


        public AtmRebateDialogViewModel(ICardManagementRepository cardManagementRepo, IPlatformInfoService platformService)
        {
            _cardManagementRepo = cardManagementRepo;
            _platformService = platformService;
        }

        string _availableAmount;
        public string AvailableAmount { get => _availableAmount; set => SetProperty(ref _availableAmount, value); }

        string _maxAmount;
        public string MaxAmount { get => _maxAmount; set => SetProperty(ref _maxAmount, value); }

        string _asOf;
        public string AsOf { get => _asOf; set => SetProperty(ref _asOf, value); }

        string _asOfFooter;
        public string AsOfFooter { get => _asOfFooter; set => SetProperty(ref _asOfFooter, value); }

        string _subheader;
        public string Subheader { get => _subheader; set => SetProperty(ref _subheader, value); }

        public override async void Start()
        {
            base.Start();
            // The repository method is passed as a delegate to the loading helper, and the bound
            // properties stay unset until this await completes.
            var result = await Utilities.Load.Get().Call(_cardManagementRepo.GetAtmRebateInfo);

            // A failed call, a missing value or info, or info marked unavailable all go to the
            // unavailable branch, so the lines below read Info only after every one of these
            // checks has passed.
            if (result.IsSuccess && result.Value != null && result.Value.Info != null && result.Value.Info.IsAvailable)
            {
                // "C2" formats the amount as currency with two decimals in the current culture,
                // e.g. 12.5 becomes $12.50 under en-US.
                AvailableAmount = result.Value.Info.AvailableRebateAmount.ToString("C2");
                MaxAmount = result.Value.Info.MaxRebateAmount.ToString("C2");
                DateTime asOfDateTime = Convert.ToDateTime(result.Value.Info.AsOfDate);
                AsOf = "As of " + FormatDate(asOfDateTime);
                AsOf = AsOf + ((string.IsNullOrEmpty(_platformService.Platform) || _platformService.Platform.ToUpper() != "ANDROID") ? string.Empty : "");
                AsOfFooter = AsOf.LocalizedString();
                AlertTitle = Constants.Strings.ATM_REBATE_TITLE.LocalizedString();
                
                // The two formatted amounts are placed between the three subheader constants and
                // the joined text is localized as a whole; Description and Subheader get the same
                // string.
                Description = Subheader = string.Format($"{Constants.Strings.ATM_REBATE_SUBHEADER_1}{AvailableAmount}{Constants.Strings.ATM_REBATE_SUBHEADER_2}{MaxAmount}{Constants.Strings.ATM_REBATE_SUBHEADER_3}").LocalizedString();
                ActionCommand.Title = Constants.Strings.OK.LocalizedString();
            }
            else
            {
                // This path leaves AvailableAmount, MaxAmount and AsOf unset and shows only the
                // service message.
                string message = string.Format($"{Constants.Strings.UNABLE_TO_SERVICE}").LocalizedString();
                Subheader = message;
                AlertTitle = Constants.Strings.ATM_REBATE_UNAVAILABLE_TITLE.LocalizedString();
                Description = Subheader;
                ActionCommand.Title = Constants.Strings.OK.LocalizedString();
            }
        }

        /// <summary>
        /// Builds "MM/yyyy", a space, then the day with an English ordinal suffix, e.g. 21 March
        /// 2024 gives "03/2024 21st"; days 11, 12 and 13 reach the default case and get "th".
        /// </summary>
        StringBuilder FormatDate(DateTime date)
        {
            StringBuilder dateFormatted = new StringBuilder();
            dateFormatted.Append(string.Format("{0:MM/yyyy} ", date));
            switch (date.Day)
            {
                case 1:
                case 21:
                case 31:
                    {
                        dateFormatted.Append(date.Day + "st");
                        break;
                    }
                case 2:
                case 22:
                    {
                        dateFormatted.Append(date.Day + "nd");
                        break;
                    }
                case 3:
                case 23:
                    {
                        dateFormatted.Append(date.Day + "rd");
                        break;
                    }
                default:
                    dateFormatted.Append(date.Day + "th");
                    break;
            }

            return dateFormatted;
        }

        public override Task DoAction()
        {
            Close(this);
            return base.DoAction();
        }
    }
}
