/*
 * Builds the ordered detail rows shown for checking, savings, loan, term, mortgage and card
 * accounts. Each visit method holds a list of resource title strings and passes each title, with
 * the account info, to HandleAccountInfoVisit. It yields only results that differ from the default
 * value, so rows follow list order and titles that produce no row are dropped. Every visit method
 * is a lazy iterator, either directly or through a GetAccountInfo overload, so no row is built
 * until the caller enumerates. Card accounts first look up entries in their feature list, which
 * can suppress all rows or add extra groups of rows.
 */
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.Resx;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvvmCross.Core.ViewModels.MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// The list order is the display order of the yielded rows. Any title for which
        /// HandleAccountInfoVisit returns the default value is skipped, so the sequence can hold
        /// fewer than the eight listed rows, or none at all.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitCheckingAccount(CheckingInfo info)
        {
            List<string> names = new List<string>
            {
                GeneralResources.TitleCheckingAccountInfo,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleAccountTypeInfo,
                GeneralResources.TitleBalanceInfo,
                GeneralResources.TitleAvailableBalanceInfo,
                GeneralResources.TitlePrimaryAccountHolderInfo,
                GeneralResources.TitleJointOwnerInfo,
                GeneralResources.TitleDaysOverdueInfo
            };

            // Reassigned on every pass before it is checked, so no value carries over from one
            // title to the next.
            AccountInfoViewModel result;
            foreach (string name in names)
            {
                result = HandleAccountInfoVisit(name, info);
                // A default result means this title has no row for this account. Skipping it here
                // keeps gaps out of the sequence instead of yielding empty entries.
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }
                
                yield return result;
            }
        }

        /// <summary>
        /// Uses the same eight titles as checking, with a savings heading in place of the checking
        /// one, followed by nine savings-only titles, for 17 in total. LastPointsLabel is used as a
        /// key alongside the Title-prefixed strings and is passed through in the same way.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitSavingsAccount(SavingsInfo info)
        {
            List<string> names = new List<string>
            {
                GeneralResources.TitleSavingsAccountInfo,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleAccountTypeInfo,
                GeneralResources.TitleBalanceInfo,
                GeneralResources.TitleAvailableBalanceInfo,
                GeneralResources.TitlePrimaryAccountHolderInfo,
                GeneralResources.TitleJointOwnerInfo,
                GeneralResources.TitleDaysOverdueInfo,
                GeneralResources.TitleLastWithdrawalInfo,
                GeneralResources.TitleLastStatementBalanceInfo,
                GeneralResources.TitleRewardPointsInfo,
                GeneralResources.LastPointsLabel,
                GeneralResources.TitlePointsExpiredInfo,
                GeneralResources.TitleDividendLastYearInfo,
                GeneralResources.TitleDividendRateInfo,
                GeneralResources.TitleAPYInfo,
                GeneralResources.TitleMinimumBalanceForDividendInfo
            };

            AccountInfoViewModel result;
            foreach (string name in names)
            {
                result = HandleAccountInfoVisit(name, info);
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }

                yield return result;
            }            
        }

        /// <summary>
        /// Visits the loan account.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitLoanAccount(LoanInfo info)
        {
            // Twenty titles, with the loan heading first. Unlike checking and savings, this list
            // uses account title and share id rather than account type and balance rows.
            List<string> names = new List<string>
            {
                GeneralResources.TitleLoanAccountInfo,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleAccountTitleInfo,
                GeneralResources.TitleShareIdInfo,
                GeneralResources.TitleLoanTermInfo,
                GeneralResources.TitlePaymentAmountInfo,
                GeneralResources.TitleAdditionalPayAmountInfo,
                GeneralResources.TitlePrincipalAmountInfo,
                GeneralResources.TitleOtherChargeInfo,
                GeneralResources.TitleTotalPaymentDueInfo,
                GeneralResources.TitlePaymentDueDateInfo,
                GeneralResources.TitleLastPaymentDateInfo,
                GeneralResources.TitleLastPaymentAmountInfo,
                GeneralResources.TitleLastPrincipalAmountInfo,               
                GeneralResources.TitleLastInterestAmountInfo,
                GeneralResources.TitleLastOtherChargeInfo,
                GeneralResources.TitleCurrentRateInfo,
                GeneralResources.TitleLoanBalanceInfo,
                GeneralResources.TitleLoanOriginalAmountInfo,
                GeneralResources.TitleLoanOriginalDateInfo,
            };

            AccountInfoViewModel result;
            foreach (string name in names)
            {
                result = HandleAccountInfoVisit(name, info);
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }

                yield return result;
            }

        }

        /// <summary>
        /// Visits the term account.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitTermAccount(TermInfo info)
        {
            // Ten titles. The heading key here is TermAccountInfo; it has no Title prefix but is
            // handled like the other titles.
            List<string> names = new List<string>
            {
                GeneralResources.TermAccountInfo,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleAccountTypeInfo,
                GeneralResources.TitleBalanceInfo,
                GeneralResources.TitleAvailableBalanceInfo,
                GeneralResources.TitlePrimaryAccountHolderInfo,
                GeneralResources.TitleJointOwnerInfo,
                GeneralResources.TitleMoneyMarketListAccountsInfo,
                GeneralResources.TitleAvailableForWithdrawalInfo,
                GeneralResources.TitleCurrentAPYInfo
            };

            AccountInfoViewModel result;
            foreach (string name in names)
            {
                result = HandleAccountInfoVisit(name, info);
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }

                yield return result;
            }
        }

        /// <summary>
        /// Visits the mortgage.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitMortgage(MortgageInfo info)
        {
            // The same 20 titles as the loan list, with a mortgage heading in place of the loan
            // one and maturity date added last, for 21 in total.
            List<string> names = new List<string>
            {
                GeneralResources.TitleMortgageVisit,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleAccountTitleInfo,
                GeneralResources.TitleShareIdInfo,
                GeneralResources.TitleLoanTermInfo,
                GeneralResources.TitlePaymentAmountInfo,
                GeneralResources.TitleAdditionalPayAmountInfo,
                GeneralResources.TitlePrincipalAmountInfo,
                GeneralResources.TitleOtherChargeInfo,
                GeneralResources.TitleTotalPaymentDueInfo,
                GeneralResources.TitlePaymentDueDateInfo,
                GeneralResources.TitleLastPaymentDateInfo,
                GeneralResources.TitleLastPaymentAmountInfo,
                GeneralResources.TitleLastPrincipalAmountInfo,
                GeneralResources.TitleLastInterestAmountInfo,
                GeneralResources.TitleLastOtherChargeInfo,
                GeneralResources.TitleCurrentRateInfo,
                GeneralResources.TitleLoanBalanceInfo,
                GeneralResources.TitleLoanOriginalAmountInfo,
                GeneralResources.TitleLoanOriginalDateInfo,
                GeneralResources.TitleLoanMaturityDateInfo
            };

            // VisitMortgage is not an iterator itself. The list is built as soon as it is called,
            // but the returned GetAccountInfo iterator still defers every HandleAccountInfoVisit
            // call until enumeration.
            return GetAccountInfo(names, info);
        }

        /// <summary>
        /// Visits the card account.
        /// </summary>
        public override IEnumerable<AccountInfoViewModel> VisitCardAccount(CreditCardInfo info)
        {
            // FirstOrDefault takes the first entry with each key if keys repeat. Because of the
            // null-conditional operator, a null FeatureList leaves all four lookups null, which
            // makes the gate below end the sequence.
            var permissionInfoAuthorize = info.FeatureList?.FirstOrDefault(tn => tn.FeatureKey == Enums.OnlineBanking.FeatureKeys.CareAuthorizeTransactions);
            var permissionInfoCashAdvance = info.FeatureList?.FirstOrDefault(to => to.FeatureKey == Enums.OnlineBanking.FeatureKeys.CashAdvance);
            var permissionInfoOverdraft = info.FeatureList?.FirstOrDefault(tq => tq.FeatureKey == Enums.OnlineBanking.FeatureKeys.OverDraft);
            var permissionInfoPayLoan = info.FeatureList?.FirstOrDefault(tr => tr.FeatureKey == Enums.OnlineBanking.FeatureKeys.PayLoan);

            // Gate for the whole card: the sequence is empty if the authorize entry is missing,
            // any of its messages is null or empty, or BlockOnFeature is set. An empty AllMessages
            // passes the Any check. For example, an entry with two non-empty messages and
            // BlockOnFeature false lets the rows through.
            if (permissionInfoAuthorize == null || permissionInfoAuthorize.AllMessages.Any(tp => string.IsNullOrEmpty(tp.Message)) || permissionInfoAuthorize.BlockOnFeature)
            {
                // Since this method is an iterator, the gate runs on the first MoveNext, not when
                // VisitCardAccount is called.
                yield break;
            }

            // Base card rows, tried as soon as the gate passes. The cash advance, overdraft and
            // reward groups below are appended after these, in that fixed order.
            List<string> names = new List<string>
            {
                GeneralResources.TitleCareCreditCardInfo,
                GeneralResources.TitleAccountNumberInfo,
                GeneralResources.TitleDescription,
                GeneralResources.TitleAccountTypeInfo,
                GeneralResources.TitlePaymentDueDateInfo,
                GeneralResources.TitleMinimumPaymentDueInfo,
                GeneralResources.TitleLastPaymentDateInfo,
                GeneralResources.TitleLastStatementBalanceInfo,
                GeneralResources.DeferredPrincipalBalanceTitle,
                GeneralResources.DeferredFinanceRemainingTitle,
                GeneralResources.DeferredFinanceChargeTitle,
                GeneralResources.DeferredInterestProtectionTitle,
                GeneralResources.TitleAvailableBalanceInfo,
                GeneralResources.TitleBalanceInfo,
                GeneralResources.TitleCreditLimitInfo,
                GeneralResources.TitlePrimaryAccountHolderInfo,
                GeneralResources.TitleJointOwnerInfo
            };

            // Re-yields each row so the base rows and the optional groups form a single flat
            // sequence.
            foreach (AccountInfoViewModel item in GetAccountInfo(names, info))
            {
                yield return item;
            }

            // Cash advance rows are added only when that feature entry exists and grants access. A
            // missing entry behaves the same as one with IsAccessAllowed false.
            if (permissionInfoCashAdvance != null && permissionInfoCashAdvance.IsAccessAllowed)
            {
                // Reassigning the local is harmless here. The previous foreach has already
                // finished its GetAccountInfo sequence, and that iterator holds its own reference
                // to the earlier list.
                names = new List<string>
                {
                    GeneralResources.TitleCashAdvBalanceInfo,
                    GeneralResources.TitleCashAdvApr,
                    GeneralResources.TitleCashAdvAvailableInfo,
                };
                foreach (AccountInfoViewModel item in GetAccountInfo(names, info))
                {
                    yield return item;
                }
            }

            // Four rows, covering auto transfer, merchandise APR and cashback, shown only when the
            // overdraft feature entry exists and allows access.
            if (permissionInfoOverdraft != null && permissionInfoOverdraft.IsAccessAllowed)
            {
                names = new List<string>
                {
                    GeneralResources.TitleAutoTransferDateInfo,
                    GeneralResources.TitleAutoTransferCategoryInfo,
                    GeneralResources.TitleMerchandiseAprInfo,
                    GeneralResources.TitleCashbackAvailableBalance
                };

                foreach (AccountInfoViewModel item in GetAccountInfo(names, info))
                {
                    yield return item;
                }
            }

            // Reward point rows depend on the entry under the PayLoan key. The same
            // IsAccessAllowed rule applies as for the other groups.
            if (permissionInfoPayLoan != null && permissionInfoPayLoan.IsAccessAllowed)
            {
                names = new List<string>
                {
                    GeneralResources.RewardPoints,
                    GeneralResources.TitleRewardPointsExpireDate,
                    GeneralResources.TitleRewardPointsRedeemableInfo,
                    GeneralResources.TitleRewardPointsDueToExpireInfo,
                    GeneralResources.TitleRewardPointsExpireDate,
                };
                // The titles are passed in list order, so any title listed twice is sent to
                // HandleAccountInfoVisit twice.
                foreach (AccountInfoViewModel item in GetAccountInfo(names, info))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Shared by every card row group. It applies the same skip-on-default rule as the inline
        /// loops in the other visit methods.
        /// </summary>
        private IEnumerable<AccountInfoViewModel> GetAccountInfo(List<string> names, CreditCardInfo info)
        {
            foreach (string name in names)
            {
                AccountInfoViewModel result = HandleAccountInfoVisit(name, info);
                // A default result yields nothing for this title, so each group can contribute
                // fewer rows than it lists titles.
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }

                yield return result;
            }
        }

        /// <summary>
        /// Same logic as the card overload. The compiler picks between the two overloads from the
        /// static type of info, which is MortgageInfo when called from VisitMortgage.
        /// </summary>
        private IEnumerable<AccountInfoViewModel> GetAccountInfo(List<string> names, MortgageInfo info)
        {
            foreach (string name in names)
            {
                AccountInfoViewModel result = HandleAccountInfoVisit(name, info);
                // Mortgage titles with no row are skipped here, in the same way as for cards.
                if (result == default(AccountInfoViewModel))
                {
                    continue;
                }

                yield return result;
            }
        }
    }
}
