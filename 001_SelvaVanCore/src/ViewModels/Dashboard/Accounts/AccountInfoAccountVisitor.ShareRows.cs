/*
 * Turns one detail key and a ShareInfo record into a single row object for an account details
 * list, or null when no row applies. Most keys become a plain AccountInfoViewModel with a Name and
 * a text Value; a few become specialized rows (nickname, account number, card actions, routing
 * number, address). ProcessKey tests the key against each constant in a fixed order and returns at
 * the first match that produces a row, so earlier checks win. The card-action checks run only when
 * the record carries a non-empty FeatureList. One shared visitor instance is exposed through the
 * static Instance property.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Builds the row for a single key. Matching uses string.Equals, which is an ordinal,
        /// case-sensitive comparison, so a key that differs only in case falls through to null. A
        /// null key throws NullReferenceException on the first check. Some branches match the key
        /// but still decline to return, in which case evaluation continues with the later checks.
        /// </summary>
        AccountInfoViewModel ProcessKey(string key, ShareInfo accountInfo)
        {
            // The closed-date row needs both the matching key and a closed account. For an open
            // account this key produces no row here and continues down the chain, ending in null
            // unless a later constant happens to be equal.
            if (key.Equals(AccountDetailKeys.AccountClosedDate) && accountInfo.IsClosed)
            {
                return new AccountInfoViewModel
                {
                    Name = AccountDetailKeys.AccountClosedDate,
                    Value = accountInfo.CloseDate,
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountName))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountName,
                    Value = accountInfo.AccountTypeDescription
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountNickname))
            {
                // microAccount is true whenever the Id does not begin with "9"; for example
                // "12345" gives true and "9001" gives false. StartsWith uses the current culture
                // here, and a null Id throws.
                bool microAccount = !accountInfo.Id.StartsWith("9", StringComparison.CurrentCulture);
                // The nickname row receives the description, the prefixed and raw ids, the type
                // description and the flag just computed. How it uses them is decided inside
                // NicknameViewModel.
                return new NicknameViewModel(
                    accountInfo.Description,
                    accountInfo.PrefixedAccountID,
                    accountInfo.Id,
                    accountInfo.AccountTypeDescription,
                    microAccount);
            }
            // Card-feature rows are considered only when there is at least one feature. With a
            // null or empty list, the card keys skip this block and end in null unless they match
            // a later constant.
            if (accountInfo.FeatureList != null && accountInfo.FeatureList.Count > 0)
            {
                // The four feature lookups in this block run in sequence for every key that
                // reaches it, not only for card keys. First throws InvalidOperationException when
                // no feature has the requested FeatureKey. As a result, a non-empty list that
                // lacks LOSTSTOLEN, ACTIVATE, REPLACE or NEW throws even for ordinary keys such as
                // AccountNumber.
                var reportLostFeature = accountInfo.FeatureList.Where(x => x.FeatureKey == FeatureType.LOSTSTOLEN).First();
                if (key.Equals(ShareAccountDetailKeys.AccountReportCardLostStolen))
                {
                    // When lost/stolen reporting is unavailable, no row is returned and control
                    // moves on to the next lookup. The row is created but disabled for a closed
                    // account, so the action is shown and cannot be used.
                    if (reportLostFeature.IsAvailable)
                    {
                        return new ReportCardLostOrStolenInfoViewModel(accountInfo.Id, true)
                        {
                            Enabled = accountInfo.IsClosed == false
                        };
                    }
                }

                // Unlike the other card actions, activation always returns a row for its key.
                // Availability is passed into the row rather than used to suppress it.
                var activateCardFeature = accountInfo.FeatureList.Where(x => x.FeatureKey == FeatureType.ACTIVATE).First();
                if (key.Equals(ShareAccountDetailKeys.AccountActivateCard))
                {
                    return new ActivateCardViewModel(activateCardFeature.IsAvailable);
                }

                // Replace-card follows the same pattern as lost/stolen. A row is produced only
                // when the feature is available, and Enabled is false for closed accounts.
                var replaceCardFeature = accountInfo.FeatureList.Where(x => x.FeatureKey == FeatureType.REPLACE)?.First();
                if (key.Equals(ShareAccountDetailKeys.AccountReplaceCard))
                {
                    if (replaceCardFeature.IsAvailable)
                    {
                        return new ReplaceCardViewModel(accountInfo.Id, true)
                        {
                            Enabled = accountInfo.IsClosed == false
                        };
                    }
                }

                // New-card also follows the lost/stolen pattern: no row when the feature is
                // unavailable, and a disabled row when the account is closed.
                var newCardFeature = accountInfo.FeatureList.Where(x => x.FeatureKey == FeatureType.NEW)?.First();
                if (key.Equals(ShareAccountDetailKeys.AccountNewCard))
                {
                    if (newCardFeature.IsAvailable)
                    {
                        return new NewCardViewModel(accountInfo.Id, true)
                        {
                            Enabled = accountInfo.IsClosed == false
                        };
                    }
                }
            }

            if (key.Equals(ShareAccountDetailKeys.AccountNumber))
            {
                // The same prefix rule as for the nickname row decides microAccount. The row also
                // gets the whole record along with the masked number.
                bool microAccount = !accountInfo.Id.StartsWith("9", StringComparison.CurrentCulture);
                return new MicrNumberViewModel(accountInfo.MaskedMICRAcctNumber, accountInfo, microAccount);
            }
            if (key.Equals(ShareAccountDetailKeys.AccountCurrentBalance))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountCurrentBalance,
                    Value = accountInfo.Balance.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountAvailableBalance))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountAvailableBalance,
                    Value = accountInfo.AvailableBalance.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountPrimaryAccountHolder))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountPrimaryAccountHolder,
                    Value = accountInfo.PrimaryAccountHolder
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountJointOwners))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountJointOwners,
                    Value = accountInfo.JointAccountHolder
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountBeneficiarys))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountBeneficiarys,
                    Value = accountInfo.Beneficiary
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountType))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountType,
                    Value = accountInfo.AccountType
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountLastTransactionDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountLastTransactionDate,
                    Value = accountInfo.LastTransactionDate
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountLastDividendEarned))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountLastDividendEarned,
                    Value = accountInfo.DividendLast.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountYTDDividenEarned))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountYTDDividenEarned,
                    Value = accountInfo.DividendYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountPreviousYTDDividendEarned))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
                    Value = accountInfo.DividendLastYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            // DividendRate is assigned as is, with no formatting. The same goes for Apy, the dates
            // and the holder names further down.
            if (key.Equals(ShareAccountDetailKeys.AccountCurrentDividendRate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountCurrentDividendRate,
                    Value = accountInfo.DividendRate
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountOverdraftSource))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountOverdraftSource,
                    Value = accountInfo.OverDraftSource
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountNumberOfElectronicTransfersMadeMonthToDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountNumberOfElectronicTransfersMadeMonthToDate,
                    Value = accountInfo.ElectronicPhoneTransferMadeMonthToDate.ToString()
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountNumberOfElectronicTransfersRemainingMonthToDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountNumberOfElectronicTransfersRemainingMonthToDate,
                    Value = accountInfo.ElectronicPhoneTransferRemainingMonthToDate.ToString()
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountCurrentAPY))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountCurrentAPY,
                    Value = accountInfo.Apy
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountRoutingNumber))
            {
                // This row is created through the MvvmCross IoC container, so its constructor
                // dependencies are resolved and injected rather than passed from the record. The
                // routing number does not come from accountInfo.
                var routingPart = Mvx.IocConstruct<RoutingNumberRowViewModel>();
                // Initialize is started on the thread pool and not awaited. The row is returned at
                // once and may fill in after it has been added to the list. Any exception from
                // Initialize stays inside the unobserved task.
                Task.Run(() => routingPart.Initialize());
                return routingPart;
            }
            if (key.Equals(ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber))
            {
                // Same pattern as the routing row: IoC construction, then Initialize started in
                // the background. This row takes nothing from accountInfo.
                var addressPart = Mvx.IocConstruct<AddressRowViewModel>();
                Task.Run(() => addressPart.Initialize());
                return addressPart;
            }
            if (key.Equals(ShareAccountDetailKeys.AccountCourtesyYTD))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountCourtesyYTD,
                    Value = accountInfo.CourtesyPayYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountCourtesyPayMonthToDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountCourtesyPayMonthToDate,
                    Value = accountInfo.CourtesyPayMonthToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountNSFYTD))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountNSFYTD,
                    Value = accountInfo.NSFYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountNSFMonthToDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountNSFMonthToDate,
                    Value = accountInfo.NSFMonthToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountContributionsYTD))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountContributionsYTD,
                    Value = accountInfo.ContributionsYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountContributionsPriorYear))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountContributionsPriorYear,
                    Value = accountInfo.PriorContributionsYearToDate.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountAllowableContributionsThisYear))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountAllowableContributionsThisYear,
                    Value = accountInfo.AllowableContributionThisYear.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountAuthorizedSigners))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountAuthorizedSigners,
                    Value = accountInfo.AuthorisedSigners
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountOriginalDepositDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountOriginalDepositDate,
                    Value = accountInfo.OriginalDepositDate
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountOriginalDeposit))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountOriginalDeposit,
                    Value = accountInfo.OriginalDeposit.ToString("C", Culture.USEnglish)
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountMaturityDate))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountMaturityDate,
                    Value = accountInfo.MaturityDate
                };
            }
            if (key.Equals(ShareAccountDetailKeys.AccountDispositionAtMaturity))
            {
                return new AccountInfoViewModel
                {
                    Name = ShareAccountDetailKeys.AccountDispositionAtMaturity,
                    Value = accountInfo.DispositionAtMaturity
                };
            }
            // A key that matches no check, or matches one whose conditions fail, yields null.
            // Callers must expect null for keys that do not apply to this account.
            return null;
        }

        /// <summary>
        /// Created once during type initialization and shared by every caller of Instance. Any
        /// state kept on the visitor is therefore shared across all uses.
        /// </summary>
        private static readonly AccountInfoAccountVisitor vmInstance = new AccountInfoAccountVisitor();

        /// <summary>
        /// Returns the same object on every call; no new visitor is created per account.
        /// </summary>
        public static AccountInfoAccountVisitor Instance => vmInstance;
    }
}
