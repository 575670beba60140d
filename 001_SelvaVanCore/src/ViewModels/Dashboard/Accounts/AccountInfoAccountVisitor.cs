/*
 * Turns a CreditCardInfo into an observable list of label/value rows for an account details
 * screen. The public Visit call passes to a method that fixes the row order as a list of detail
 * keys. An iterator then walks those keys and picks each value from the info, either from a direct
 * property, from MoneyFormatInfo indexed by the key, or by reflection on the property named after
 * the key. Each value is paired with a label looked up from the string resources under the same
 * key, and every key yields exactly one row, even when no value is filled in.
 */
using SelvaVan.Core.Localization;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    /// <summary>
    /// Converts account information into a list of simple key/value properties to be displayed in the UI
    /// </summary>
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Placeholder shown only for the cash back expiration date when its field is blank; other
        /// keys with no data show an empty string instead.
        /// </summary>
        private const string HideText = "N/A";

        /// <summary>
        /// One shared instance, created when the type is first initialized and exposed through
        /// Instance, so callers do not construct their own.
        /// </summary>
        private static readonly AccountInfoAccountVisitor _instance = new AccountInfoAccountVisitor();

        public static AccountInfoAccountVisitor Instance { get { return _instance; } }

        /// <summary>
        /// Entry point for credit card accounts; each call builds and returns a new collection.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(CreditCardInfo info)
        {
            return VisitCreditCardAccount(info);
        }

        private MvxObservableCollection<AccountInfoViewModel> VisitCreditCardAccount(CreditCardInfo info)
        {
            // The order of this list is the display order of the rows. A key listed here but not
            // handled by the switch below still produces a row, with its label and an empty value.
            var keys = new List<string>() {
                                CreditCardAccountDetailKeys.AccountAvailable,
                                CreditCardAccountDetailKeys.AccountBalance,
                                CreditCardAccountDetailKeys.AccountReportCardLostStolen,
                                CreditCardAccountDetailKeys.AccountReplaceCard,
                                CreditCardAccountDetailKeys.AccountActivateCard,
                                CreditCardAccountDetailKeys.AccountNewCard,
                                CreditCardAccountDetailKeys.AccountCreditLimit,
                                CreditCardAccountDetailKeys.AccountPrimaryAccountHolder,
                                CreditCardAccountDetailKeys.AccountJointOwners,
                                CreditCardAccountDetailKeys.AccountName,
                                CreditCardAccountDetailKeys.AccountType,
                                CreditCardAccountDetailKeys.AccountNextPaymentDueDate,
                                CreditCardAccountDetailKeys.AccountMinimumPaymentDue,
                                CreditCardAccountDetailKeys.AccountLastPaymentDate,
                                CreditCardAccountDetailKeys.AccountLastStatementBalance,
                                CreditCardAccountDetailKeys.AccountAutoPaymentCategory,
                                CreditCardAccountDetailKeys.AccountMerchandiseAPR,
                                CreditCardAccountDetailKeys.AccountCashAdvanceAPR,
                                CreditCardAccountDetailKeys.AccountDateOfAutoTransfer,
                                CreditCardAccountDetailKeys.AccountCashAdvanceBalance,
                                CreditCardAccountDetailKeys.AccountCashAdvanceAmountAvailable,
                                CreditCardAccountDetailKeys.AccountPointsAvailable,
                                CreditCardAccountDetailKeys.AccountPointsToExpire,
                                CreditCardAccountDetailKeys.AvailableCashbackAmount,
                                CreditCardAccountDetailKeys.AccountPointsExpirationDate,
                                CreditCardAccountDetailKeys.CashBackExpirationDate,
                                CreditCardAccountDetailKeys.AccountAldevoAddressPhoneNumber,
            };
            // The collection is built from the lazy iterator, so every field lookup and reflection
            // call in the overload below runs while it is filled here.
            return new MvxObservableCollection<AccountInfoViewModel>(VisitCreditCardAccount(keys, info));
        }

        /// <summary>
        /// Iterator: nothing runs until the sequence is enumerated, and then one row is yielded per
        /// key, in the given order, duplicates included.
        /// </summary>
        private IEnumerable<AccountInfoViewModel> VisitCreditCardAccount(List<string> keys, CreditCardInfo info)
        {
            foreach (var key in keys)
            {
                var titleKey = $"{key}.Title";
                // Starts empty so that keys without a branch, or branches whose conditions fail,
                // display an empty value rather than null.
                var value = string.Empty;
                switch (key)
                {
                    // These keys, like the others below that only break, get a row with their
                    // label and an empty value.
                    case CreditCardAccountDetailKeys.AccountActivateCard:
                        break;
                    case CreditCardAccountDetailKeys.AccountAldevoAddressPhoneNumber:
                        break;
                    case CreditCardAccountDetailKeys.AccountAutoPaymentCategory:
                        // Fixed purchase autopay takes precedence over minimum payment. If
                        // IsAutoPur's raw value is 1 but FixedPurchase is blank, the value stays
                        // empty and IsAutoPMin is never checked.
                        if (info.IsAutoPur.RawValue == 1)
                        {
                            if (!string.IsNullOrWhiteSpace(info.FixedPurchase.Value))
                            {
                                if (info.FixedPurchase.Format == Models.API.ResponseFormatType.Percentage)
                                {

                                    // A percentage uses the raw value cast to double. For example,
                                    // a raw value of 5 gives "5 " followed by the Percentage
                                    // resource and " of Statement Balance"; any other format
                                    // reuses the already formatted Value text.
                                    value = $"{((double)info.FixedPurchase.RawValue).ToString()} {StringResources.Percentage} of Statement Balance";

                                }
                                else
                                {
                                    value = $"{info.FixedPurchase.Value} of Statement Balance";

                                }
                            }
                        }
                        else if (info.IsAutoPMin.RawValue == 1)
                        {
                            value = "Minimum payment due";
                        }
                        break;
                    case CreditCardAccountDetailKeys.AccountAvailable:
                    case CreditCardAccountDetailKeys.AccountBalance:
                    case CreditCardAccountDetailKeys.AccountCreditLimit:
                    case CreditCardAccountDetailKeys.AccountLastStatementBalance:
                    case CreditCardAccountDetailKeys.AccountCashAdvanceAmountAvailable:
                    case CreditCardAccountDetailKeys.AccountMinimumPaymentDue:
                        // These amounts come from MoneyFormatInfo indexed by the key itself, so
                        // each key needs an entry there; the cash advance balance below uses the
                        // same lookup.
                        value = info.MoneyFormatInfo[key].Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountCashAdvanceAPR:
                    case CreditCardAccountDetailKeys.AccountMerchandiseAPR:
                        {
                            // The key string is used as a property name. GetDeclaredProperty only
                            // sees properties declared on the runtime type of info itself, so the
                            // key constant must match such a property holding a
                            // DoubleResponseField. A missing property or a different value type
                            // throws here.
                            var field = (DoubleResponseField)info.GetType().GetTypeInfo().GetDeclaredProperty(key).GetValue(info);
                            switch (field.Format)
                            {
                                case Models.API.ResponseFormatType.Percentage:
                                    // For example, a Value of "19.99" becomes "19.99%"; a dollar
                                    // amount format leaves the value empty.
                                    value = $"{field.Value}%";
                                    break;
                                case Models.API.ResponseFormatType.DollarAmount:
                                    break;
                                case Models.API.ResponseFormatType.None:
                                default:
                                    value = field.Value;
                                    break;
                            }
                        }
                        break;
                    case CreditCardAccountDetailKeys.AccountCashAdvanceBalance:
                        value = info.MoneyFormatInfo[key].Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountDateOfAutoTransfer:
                        // The auto transfer date shows NextPymnDate, while the payment due date
                        // below reads the separate SpecLclNextPymnDate field.
                        value = info.NextPymnDate.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountJointOwners:
                        break;
                    case CreditCardAccountDetailKeys.AccountName:
                        value = info.AcctName.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountLastPaymentDate:
                        value = info.LastPymnDate.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountNewCard:
                        break;
                    case CreditCardAccountDetailKeys.AccountNextPaymentDueDate:
                        value = info.SpecLclNextPymnDate.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountPointsAvailable:
                        value = info.CardPoints.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountPointsExpirationDate:
                        value = info.CardPointsExpirationDate.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountPointsToExpire:
                        value = info.CardPointsToExpire.Value;
                        break;
                    case CreditCardAccountDetailKeys.AccountPrimaryAccountHolder:
                        break;
                    case CreditCardAccountDetailKeys.AccountReplaceCard:
                        break;
                    case CreditCardAccountDetailKeys.AccountReportCardLostStolen:
                        break;
                    case CreditCardAccountDetailKeys.AccountType:
                        break;
                    case CreditCardAccountDetailKeys.AvailableCashbackAmount:
                        value = info.CashBackAmount.Value;
                        break;
                    case CreditCardAccountDetailKeys.CashBackExpirationDate:
                        // IsNullOrWhiteSpace is called on the field itself, so a blank expiration
                        // date shows HideText instead of an empty value.
                        value = info.NpcCashBackExpireDate.IsNullOrWhiteSpace() ? HideText : info.NpcCashBackExpireDate.Value;
                        break;
                    default:
                        break;
                }
                // The label is looked up in the string resources under the bare key, and the value
                // is passed exactly as built above.
                yield return new AccountInfoViewModel(StringResourcesAccess.ResourceManager.GetString(key), value);
            }
        }
    }
}
