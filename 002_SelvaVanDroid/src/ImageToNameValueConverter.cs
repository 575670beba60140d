/*
 * Binds a nullable Image to a name string. A switch with one case per Image member returns that
 * member's constant, null input returns null, and a member with no case throws. The constants keep
 * the exact spelling the bound view receives. Their prefixes vary (icn_, icon_, img_ or none), so
 * copy a string exactly and don't change one to match the others.
 */
using System;
using System.Globalization;
using SelvaVan.Core.ViewModels;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid
{
    public class ImageToNameValueConverter : MvxValueConverter<Image?>
    {
        /// <summary>
        /// A constant's identifier does not always match its enum member or its string. For
        /// example, Image.Settings returns Gear, which is "icn_settings_gray".
        /// </summary>
        private const string Alert = "icn_alert";
        private const string Heart = "icn_heart";
        private const string Profile = "icn_person";
        private const string Number = "icn_number_three";
        private const string Wallet = "icn_wallet";
        private const string Card = "icn_card_front";
        private const string Institution = "icn_institution";
        private const string CardProtect = "img_card_protect";
        private const string Cash = "icn_cash";
        private const string Budgeting = "icn_budgeting";
        private const string LogOut = "icon_alert_logout";
        private const string LandingMessageCenter = "img_messages";
        private const string LandingDeposit = "img_landing_deposit";
        private const string Gear = "icn_settings_gray";
        private const string User = "icn_user";
        private const string Address = "icn_location";
        private const string Money = "icn_money";
        private const string Phone = "icn_phone";
        private const string Memo = "icn_memo";
        private const string Calendar = "icn_cal";
        private const string Filter = "icn_filter";
        private const string FilterActive = "icn_filter_active";
        private const string Delete = "img_alert_delete";
        private const string Rate = "img_alert_rate";
        private const string Legal = "icn_legal";
        private const string Mail = "icn_mail";
        private const string Pin = "icn_pin";
        private const string LogoutIcon = "icn_logout";
        /// <summary>
        /// Maintenance ("icon_alert_clock"), Clock ("img_alert_clock") and Schedule ("icn_clock")
        /// are three different strings and must stay separate.
        /// </summary>
        private const string Maintenance = "icon_alert_clock";
        private const string Clock = "img_alert_clock";
        private const string Wifi = "img_alert_wifi";
        private const string CheckFront = "img_front_of_check";
        private const string CheckBack = "img_back_of_check";
        private const string ReloadGear = "icn_gears_broken";
        private const string Inactive = "icn_inactive";
        private const string NumberOne = "icn_1";
        private const string Payee = "icn_payee";
        /// <summary>
        /// CardBack returns "icn_managepayments", which is not a card-back string, so search for
        /// the string rather than for the identifier.
        /// </summary>
        private const string CardBack = "icn_managepayments";
        private const string ReferAFriend = "refer_a_friend";
        private const string AtmRebate = "atm_rebate";
        private const string Help = "icn_help_blue";
        private const string ReferAFriendSmall = "icn_refer_small";
        /// <summary>
        /// MailBlue and PinBlue do not share a stem with Mail and Pin: they return "icn_info" and
        /// "icn_numericpad".
        /// </summary>
        private const string MailBlue = "icn_info";
        private const string PinBlue = "icn_numericpad";
        private const string TravelNotification = "icn_travel_notification";
        private const string TravelCard = "icon_travel_card";
        private const string TravelPlace = "icon_travel_place";
        private const string Comments = "icon_comments";
        private const string ReplacementCard = "replacement_card";
        private const string Shipping = "icon_shipping";
        private const string Lock = "icn_lock";
        private const string Dollar = "dollar";
        private const string Shield = "shield";
        private const string NewCardUnavailable = "new_card_unavailable";
        private const string Question = "question_mark";
        private const string Activate = "activate";
        private const string Keypad = "keypad";
        private const string Edit = "icn_edit";
        private const string NewCard = "icn_new";
        private const string Success = "icn_success";
        private const string Pending = "icn_pending";
        private const string Schedule = "icn_clock";
        private const string Terms = "icon_terms";
        /// <summary>
        /// CardImage returns "icon_profile", which is not Profile's "icn_person".
        /// </summary>
        private const string CardImage = "icon_profile";
        private const string ESign = "e_sign_icon";
        private const string Accessibility = "icn_accessibility";
        private const string BillPayHistory = "icn_bill_pay_history";
        private const string Account = "icn_account_circle";
        private const string Location = "icn_location_city";

        /// <summary>
        /// The return type is object, so callers get a string or null and never another type.
        /// </summary>
        protected override object Convert(Image? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null Image? counts as "no image" and returns null instead of throwing, so a
            // binding can leave the image empty.
            if (value != null)
            {
                // Some values share a theme but map to different resources: LogOut goes to
                // "icon_alert_logout" while LogoutIcon goes to "icn_logout", and Clock and
                // Schedule are also distinct. Keep these pairs separate.
                switch (value.Value)
                {
                    // Case order does not matter because each case returns at once. For example,
                    // Image.Alert matches here and returns "icn_alert".
                    case Image.Alert:
                        return Alert;
                    case Image.Heart:
                        return Heart;
                    case Image.Profile:
                        return Profile;
                    case Image.Number:
                        return Number;
                    case Image.Wallet:
                        return Wallet;
                    case Image.Card:
                        return Card;
                    case Image.Institution:
                        return Institution;
                    case Image.CardProtect:
                        return CardProtect;
                    case Image.Cash:
                        return Cash;
                    case Image.Budgeting:
                        return Budgeting;
                    case Image.ReferAFriend:
                        return ReferAFriend;
                    case Image.LogOut:
                        return LogOut;
                    case Image.LandingDeposit:
                        return LandingDeposit;
                    // Image.Settings is the only member whose constant has an unrelated
                    // identifier, Gear.
                    case Image.Settings:
                        return Gear;
                    case Image.User:
                        return User;
                    case Image.Address:
                        return Address;
                    case Image.Money:
                        return Money;
                    case Image.Phone:
                        return Phone;
                    case Image.Memo:
                        return Memo;
                    case Image.Calendar:
                        return Calendar;
                    case Image.Filter:
                        return Filter;
                    case Image.FilterActive:
                        return FilterActive;
                    case Image.Delete:
                        return Delete;
                    case Image.LandingMessageCenter:
                        return LandingMessageCenter;
                    case Image.Rate:
                        return Rate;
                    case Image.Legal:
                        return Legal;
                    case Image.Mail:
                        return Mail;
                    case Image.Pin:
                        return Pin;
                    case Image.LogoutIcon:
                        return LogoutIcon;
                    case Image.Maintenance:
                        return Maintenance;
                    case Image.Clock:
                        return Clock;
                    case Image.Wifi:
                        return Wifi;
                    case Image.CheckFront:
                        return CheckFront;
                    case Image.CheckBack:
                        return CheckBack;
                    case Image.ReloadGear:
                        return ReloadGear;
                    case Image.Inactive:
                        return Inactive;
                    case Image.NumberOne:
                        return NumberOne;
                    case Image.Payee:
                        return Payee;
                    // Image.CardBack returns "icn_managepayments". See the CardBack constant.
                    case Image.CardBack:
                        return CardBack;
                    case Image.AtmRebate:
                        return AtmRebate;
                    case Image.Help:
                        return Help;
                    case Image.ReferAFriendSmall:
                        return ReferAFriendSmall;
                    // PinBlue and MailBlue are listed in the reverse order of their constants,
                    // which has no effect.
                    case Image.PinBlue:
                        return PinBlue;
                    case Image.MailBlue:
                        return MailBlue;
                    case Image.TravelNotification:
                        return TravelNotification;
                    case Image.TravelCard:
                        return TravelCard;
                    case Image.TravelPlace:
                        return TravelPlace;
                    case Image.Comments:
                        return Comments;
                    case Image.ReplacementCard:
                        return ReplacementCard;
                    case Image.Shipping:
                        return Shipping;
                    case Image.Lock:
                        return Lock;
                    case Image.Dollar:
                        return Dollar;
                    case Image.Shield:
                        return Shield;
                    case Image.NewCardUnavailable:
                        return NewCardUnavailable;
                    case Image.Question:
                        return Question;
                    case Image.Activate:
                        return Activate;
                    case Image.Keypad:
                        return Keypad;
                    case Image.Edit:
                        return Edit;
                    case Image.ESign:
                        return ESign;
                    case Image.Terms:
                        return Terms;
                    case Image.NewCard:
                        return NewCard;
                    case Image.Success:
                        return Success;
                    // Image.CardImage returns "icon_profile", not Image.Profile's string.
                    case Image.CardImage:
                        return CardImage;
                    case Image.Schedule:
                        return Schedule;
                    case Image.Pending:
                        return Pending;
                    case Image.Accessibility:
                        return Accessibility;
                    case Image.BillPayHistory:
                        return BillPayHistory;
                    case Image.Account:
                        return Account;
                    case Image.Location:
                        return Location;
                    // Any Image member without a case, such as one added to the enum later, throws
                    // an MvxException naming the value. A new member therefore needs both a
                    // constant and a case here.
                    default:
                        throw new MvxException($"Could not map image type to name for {value}");
                }
            }
            // This line is reached only when the value is null, because every non-null path
            // returns or throws.
            return null;
        }
    }
}
