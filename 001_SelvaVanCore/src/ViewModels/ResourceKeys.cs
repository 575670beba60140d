using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels
{
    /// <summary>
    /// Localization keys used by the settings and transfer screens. As in Constants.Strings, a key
    /// is the English interface text itself; help keys are help section keys.
    /// </summary>
    public static class Localized
    {
        public const string Add = "+";

        public static class Strings
        {
            public const string Settings_Pin = "PIN";
            public const string PIN_Enter_New_Pin = "Enter New PIN";
            public const string PIN_Enter_New_Pin_Subheader = "Enter the new PIN you will use to log in.";
        }

        public static class HelpKeys
        {
            public const string Settings_Pin = HelpSectionKeys.Settings;
        }

        public static class PageHelpKeys
        {
            public static class Transfers
            {
                public const string AccountsVerify = HelpSectionKeys.Transfers;
            }
        }
    }

    /// <summary>
    /// Localization keys of the bill pay and account screens (English text), and their help keys.
    /// </summary>
    public static class LocId
    {
        public static class Accounts
        {
            public const string AccountNumber = "Account Number";
        }

        public static class BillPay
        {
            public static class EditPayee
            {
                public const string PayeeAccountNumberTitle = "Edit Payee";
                public const string Help = HelpSectionKeys.BillPay;
            }

            public static class AddPayee
            {
                public const string AccountNumberHeader = "Enter the payee account number.";
            }
        }
    }

    /// <summary>
    /// Keys of the edit payment date screen, and the bound property names it listens to.
    /// </summary>
    public static class Metadata
    {
        public static class HelpKeys
        {
            public const string manage_payment = HelpSectionKeys.BillPay;
        }

        public static class String
        {
            public static class EditPaymentDate
            {
                public const string title = "Edit Payment Date";
                public const string update = "Update";
                public const string start = "Posting Date";
                public const string end = "Delivery Date";
                public const string date_selection_title = "Payment Date";
                public const string date_selection_header = "Choose a Payment Date";
                public const string date_selection_subheader = "Select the date the payment is sent.";
            }
        }

        public static class BindingPropertyNames
        {
            public const string SelectedDate = nameof(CalendarViewModel.SelectedDate);
        }
    }

    /// <summary>
    /// Row icons of the add payee review screen.
    /// </summary>
    public static class Dimens
    {
        public const Image NameRowIconCheck = Image.Institution;
        public const Image NameRowIcon = Image.User;
        public const Image NameRowNumber = Image.Number;
        public const Image NameRowPhone = Image.Phone;
        public const Image AddressRowIcon = Image.Address;
        public const Image ErrorRowIcon = Image.Alert;
    }

    /// <summary>
    /// Screen and dialog images.
    /// </summary>
    public static class Images
    {
        public const Image NoInternet = Image.NetworkError;
        public const Image CameraDialog = Image.DepositCheck;

        public static class CardManagement
        {
            public const Image VisaCardImage = Image.CardImage;
        }
    }

    /// <summary>
    /// Icons of actionable account detail rows.
    /// </summary>
    public static class AldevoImage
    {
        public const Image MailIcon = Image.Mail;
        public const Image EditIcon = Image.Edit;
    }

    /// <summary>
    /// Keys of the message-center compose screens (English interface text).
    /// </summary>
    public static class StringsToken
    {
        public const string Common_Messages = "Messages";
        public const string MessageCategory_SelectACategory = "Select a category";
        public const string Accounts_Accounts = "Accounts";
    }

    /// <summary>
    /// Keys of the enable-balance-preview screen (English interface text).
    /// </summary>
    public static class LocalizationKey
    {
        public const string EnableBalancePreviewViewController_ChkBalanceAccs = "Enable Balance Preview?";
    }

    /// <summary>
    /// Localization key (English text) of the payee bill pay history filters title.
    /// </summary>
    public static class CommonStrings
    {
        public const string SELECT_FILTERS = "Filters";
    }

    /// <summary>
    /// Help key of the transfer inquiry screen.
    /// </summary>
    public static class HelpTopicKeys
    {
        public const string TransferInquiry = HelpSectionKeys.Transfers;
    }
}
