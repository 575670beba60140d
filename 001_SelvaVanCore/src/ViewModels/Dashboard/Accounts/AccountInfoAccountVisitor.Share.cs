/*
 * Turns a ShareInfo account into the ordered rows of its account-info screen. Each of the four
 * private visit methods, one per kind of share account, lists the detail keys to show in display
 * order and passes them, with the account, to GetFields. GetFields hands each key to ProcessKey
 * and keeps the non-null results in list order. The visit method then copies those results into a
 * new MvxObservableCollection. No state is kept between calls, so every visit builds its rows
 * afresh.
 */
using SelvaVan.Core.Models.API.Account;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;
using SelvaVan.Core.Constants;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Checking variant: unlike the share list it has no card actions, authorized signers,
        /// prior-year dividend or NSF keys, and it puts current APY ahead of the contribution keys,
        /// since list order is row order.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> VisitCheckingInfo(ShareInfo checking)
        {
            // The first key comes from AccountDetailKeys and the rest from ShareAccountDetailKeys;
            // every list in this class starts with it, so its row, when ProcessKey returns one,
            // always comes first.
            List<string> fieldsToDisplay = new List<string>
            {
                AccountDetailKeys.AccountClosedDate,
                ShareAccountDetailKeys.AccountName,
                ShareAccountDetailKeys.AccountNumber,
                ShareAccountDetailKeys.AccountCurrentBalance,
                ShareAccountDetailKeys.AccountAvailableBalance,
                ShareAccountDetailKeys.AccountPrimaryAccountHolder,
                ShareAccountDetailKeys.AccountBeneficiarys,
                ShareAccountDetailKeys.AccountType,
                ShareAccountDetailKeys.AccountLastTransactionDate,
                ShareAccountDetailKeys.AccountLastDividendEarned,
                ShareAccountDetailKeys.AccountYTDDividenEarned,
                ShareAccountDetailKeys.AccountCurrentDividendRate,
                ShareAccountDetailKeys.AccountCurrentAPY,
                ShareAccountDetailKeys.AccountContributionsYTD,
                ShareAccountDetailKeys.AccountContributionsPriorYear,
                ShareAccountDetailKeys.AccountAllowableContributionsThisYear,
                ShareAccountDetailKeys.AccountRoutingNumber,
                ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
            };
            // GetFields is lazy; this constructor enumerates it once, so every ProcessKey call
            // happens here, before the method returns, and later changes to the account do not
            // alter the collection.
            return new MvxObservableCollection<AccountInfoViewModel> (GetFields(fieldsToDisplay, checking));
        }

        /// <summary>
        /// Share variant, the longest list: it adds the four card actions right after the account
        /// number, plus authorized signers, prior-year dividend and the two NSF keys, and it places
        /// current APY after the contribution keys.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> VisitShareInfo(ShareInfo share)
        {
            List<string> fieldsToDisplay = new List<string>
            {
                AccountDetailKeys.AccountClosedDate,
                ShareAccountDetailKeys.AccountName,
                ShareAccountDetailKeys.AccountNumber,
                ShareAccountDetailKeys.AccountReportCardLostStolen,
                ShareAccountDetailKeys.AccountActivateCard,
                ShareAccountDetailKeys.AccountReplaceCard,
                ShareAccountDetailKeys.AccountNewCard,
                ShareAccountDetailKeys.AccountCurrentBalance,
                ShareAccountDetailKeys.AccountAvailableBalance,
                ShareAccountDetailKeys.AccountPrimaryAccountHolder,
                ShareAccountDetailKeys.AccountBeneficiarys,
                ShareAccountDetailKeys.AccountAuthorizedSigners,
                ShareAccountDetailKeys.AccountType,
                ShareAccountDetailKeys.AccountLastTransactionDate,
                ShareAccountDetailKeys.AccountLastDividendEarned,
                ShareAccountDetailKeys.AccountYTDDividenEarned,
                ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
                ShareAccountDetailKeys.AccountCurrentDividendRate,
                ShareAccountDetailKeys.AccountNSFMonthToDate,
                ShareAccountDetailKeys.AccountNSFYTD,
                ShareAccountDetailKeys.AccountContributionsYTD,
                ShareAccountDetailKeys.AccountContributionsPriorYear,
                ShareAccountDetailKeys.AccountAllowableContributionsThisYear,
                ShareAccountDetailKeys.AccountCurrentAPY,
                ShareAccountDetailKeys.AccountRoutingNumber,
                ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
            };
            return new MvxObservableCollection<AccountInfoViewModel>(GetFields(fieldsToDisplay, share));
        }

        /// <summary>
        /// IRA variant: adds joint owners and the original deposit and maturity keys, and drops the
        /// last-transaction date and the contribution keys.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> VisitIRAInfo(ShareInfo ira)
        {
            List<string> fieldsToDisplay = new List<string>
            {
                AccountDetailKeys.AccountClosedDate,
                ShareAccountDetailKeys.AccountName,
                ShareAccountDetailKeys.AccountNumber,
                ShareAccountDetailKeys.AccountCurrentBalance,
                ShareAccountDetailKeys.AccountAvailableBalance,
                ShareAccountDetailKeys.AccountPrimaryAccountHolder,
                ShareAccountDetailKeys.AccountJointOwners,
                ShareAccountDetailKeys.AccountBeneficiarys,
                ShareAccountDetailKeys.AccountType,
                ShareAccountDetailKeys.AccountOriginalDepositDate,
                ShareAccountDetailKeys.AccountOriginalDeposit,
                ShareAccountDetailKeys.AccountMaturityDate,
                ShareAccountDetailKeys.AccountDispositionAtMaturity,
                ShareAccountDetailKeys.AccountLastDividendEarned,
                ShareAccountDetailKeys.AccountYTDDividenEarned,
                ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
                ShareAccountDetailKeys.AccountCurrentDividendRate,
                ShareAccountDetailKeys.AccountCurrentAPY,
                ShareAccountDetailKeys.AccountRoutingNumber,
                ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
            };
            return new MvxObservableCollection<AccountInfoViewModel>(GetFields(fieldsToDisplay, ira));
        }

        /// <summary>
        /// Certificate variant: the only list without AccountNumber, so certificates never get an
        /// account-number row; otherwise it matches the IRA keys, with joint owners and
        /// beneficiaries swapped for the last-transaction date.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> VisitCertificateInfo(ShareInfo certificate)
        {
            List<string> fieldsToDisplay = new List<string>
            {
                AccountDetailKeys.AccountClosedDate,
                ShareAccountDetailKeys.AccountName,
                ShareAccountDetailKeys.AccountCurrentBalance,
                ShareAccountDetailKeys.AccountAvailableBalance,
                ShareAccountDetailKeys.AccountPrimaryAccountHolder,
                ShareAccountDetailKeys.AccountType,
                ShareAccountDetailKeys.AccountOriginalDepositDate,
                ShareAccountDetailKeys.AccountOriginalDeposit,
                ShareAccountDetailKeys.AccountMaturityDate,
                ShareAccountDetailKeys.AccountDispositionAtMaturity,
                ShareAccountDetailKeys.AccountLastTransactionDate,
                ShareAccountDetailKeys.AccountLastDividendEarned,
                ShareAccountDetailKeys.AccountYTDDividenEarned,
                ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
                ShareAccountDetailKeys.AccountCurrentDividendRate,
                ShareAccountDetailKeys.AccountCurrentAPY,
                ShareAccountDetailKeys.AccountRoutingNumber,
                ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
            };
            return new MvxObservableCollection<AccountInfoViewModel>(GetFields(fieldsToDisplay, certificate));
        }

        /// <summary>
        /// Yields one row per key, in keysToFind order, and skips keys for which ProcessKey returns
        /// null; for keys [Name, Number, Type] with a null for Number, it yields the Name row, then
        /// the Type row. A key listed twice is looked up twice, and an empty list gives an empty
        /// collection.
        /// </summary>
        private IEnumerable<AccountInfoViewModel> GetFields(List<string> keysToFind, ShareInfo account)
        {
            foreach (string fieldToLookUp in keysToFind)
            { 
                var row = ProcessKey(fieldToLookUp, account);
                // Dropping null results here means the returned collection never holds null
                // entries.
                if (row != null) {
                    yield return row;
                }
            }
        }
    }
}
