/*
 * Dialogs that offer to phone a number passed in at navigation time: Prepare receives a
 * CallDialogParameters and sets PhoneNumber, and DoAction hands that number to the external link
 * service. The base class sets the Call and Cancel button titles. The fraud and lost-or-stolen
 * card variants override the PhoneNumber setter so the description is rebuilt with the number, set
 * their own title and phone image, and send an analytics event before placing the call.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class CallDialogParameters
    {
        public string PhoneNumber;

        public CallDialogParameters(string phoneNumber)
        {
            PhoneNumber = phoneNumber;
        }
    }

    public class CallDialogViewModel : DialogViewModel, IMvxViewModel<CallDialogParameters>
    {
        public virtual string PhoneNumber { get => _phoneNumber; set => SetProperty(ref _phoneNumber, value); }
        private string _phoneNumber;

        private IExternalLinkService linkService;

        public CallDialogViewModel(IExternalLinkService linkService)
        {
            this.linkService = linkService;
            ActionCommand.Title = Constants.Strings.CALL.LocalizedString();
            DismissCommand.Title = Constants.Strings.CANCEL.LocalizedString();
        }

        /// <summary>
        /// MvvmCross calls Prepare with the navigation parameter; assigning through the virtual
        /// property lets the subclasses' setters refresh Description.
        /// </summary>
        public void Prepare(CallDialogParameters parameter)
        {
            PhoneNumber = parameter.PhoneNumber;
        }


        public override Task DoAction()
        {
            linkService.CallPhoneNumber(PhoneNumber);
            return base.DoAction();
        }
    }


    public class ReportFraudDialogViewModel : CallDialogViewModel
    {
        /// <summary>
        /// Every assignment, including the one in Prepare, re-localizes the fraud description with
        /// the number inserted as a format argument.
        /// </summary>
        public override string PhoneNumber
        {
            get => base.PhoneNumber;
            set
            {
                base.PhoneNumber = value;
                Description = Constants.Strings.REPORT_FRAUD_DESC.LocalizedString(value);
            }
        }

        public ReportFraudDialogViewModel(IExternalLinkService linkService) : base(linkService)
        {
            AlertTitle = Constants.Strings.REPORT_FRAUD_MESSAGE.LocalizedString();
            AlertImage = Image.Phone;
        }

        /// <summary>
        /// The analytics event is sent before base.DoAction places the call.
        /// </summary>
        public override Task DoAction()
        {
            _analyticsService.SendEvent(Constants.AnalyticsKeys.FraudReportScreenName, Constants.AnalyticsKeys.ReportFraudAction);
            return base.DoAction();
        }

    }

    public class ReportLostOrStolenCardDialogViewModel : CallDialogViewModel
    {
        public override string PhoneNumber
        {
            get => base.PhoneNumber;
            set
            {
                base.PhoneNumber = value;
                Description = Constants.Strings.REPORT_STOLEN_DESC.LocalizedString(value);
            }
        }

        public ReportLostOrStolenCardDialogViewModel(IExternalLinkService linkService) : base(linkService)
        {
            AlertTitle = Constants.Strings.REPORT_LOST_OR_STOLEN_CARD_MESSAGE.LocalizedString();
            AlertImage = Image.Phone;
        }

        public override Task DoAction()
        {
            _analyticsService.SendEvent(Constants.AnalyticsKeys.ReportLostStolenCategory, Constants.AnalyticsKeys.ReportStolenAction);
            return base.DoAction();
        }
    }
}
