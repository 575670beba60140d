/*
 * Builds the label/value rows shown on a credit card's account-info screen, and sends mortgage
 * accounts to one of two generators. Visit walks a fixed key list, asks getAccountInfoViewModel
 * for each key's row, and drops the null results. For each key, the helper first checks the card's
 * feature list for action rows: report lost/stolen, activate, replace and new card. It then falls
 * back to a per-key map of formatted fields, whose reward entries depend on whether the
 * description mentions cash. A row comes back null when its feature is unavailable, its key has no
 * mapping, or its reward value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Rows for a credit card in the order of the keys below; keys whose row comes back null
        /// are left out.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(CreditCardInfo info)
        {
            // Action rows sit between the balances and the credit limit; a key whose feature is
            // unavailable, or a reward key that doesn't fit the card's description, yields null
            // and leaves no gap.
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
            };
            // Select is lazy, so the collection constructor runs the helper once per key, in list
            // order, and the surviving rows keep that order.
            return new MvxObservableCollection<AccountInfoViewModel>(keys.Select(key => getAccountInfoViewModel(key, info)).Where(row => row != null));
        }

        private AccountInfoViewModel getAccountInfoViewModel(string key, CreditCardInfo account)
        {
            // With any features present, every key, not only the action keys, runs the four
            // lookups below; First throws InvalidOperationException when an entry is absent, so a
            // non-empty list must hold LOSTSTOLEN, ACTIVATE, REPLACE and NEW.
            if (account.FeatureList != null && account.FeatureList.Count > 0)
            {
                var reportCardLost = account.FeatureList?.First(p => p.FeatureKey == FeatureType.LOSTSTOLEN /* Report Card Lost/Stolen */);
                if (key == CreditCardAccountDetailKeys.AccountReportCardLostStolen)
                {
                    // An unavailable lost/stolen feature falls through; the key has no dictionary
                    // entry, so the helper ends at the final null and the row is dropped. Enabled
                    // is false for closed accounts.
                    if(reportCardLost?.IsAvailable == true)
                        return new ReportCardLostOrStolenInfoViewModel(account.Id, true)
                        {
                            Enabled = account.IsClosed == false
                        };
                }

                var activateCard = account.FeatureList.First(p => p.FeatureKey == FeatureType.ACTIVATE /* Activate Card */);
                if (key == CreditCardAccountDetailKeys.AccountActivateCard)
                {
                    // Unlike the other actions, the activate row is returned even when
                    // unavailable, carrying the text of the message coded "00" as its explanation.
                    var activateCardViewModel = new ActivateCardViewModel(activateCard.IsAvailable);
                    if (!activateCard.IsAvailable)
                        activateCardViewModel.FeatureUnavailableMessage = activateCard.Messages?.Where(p => p.MessageCode == "00")?.FirstOrDefault().Message;
                    return activateCardViewModel;
                }

                var replace = account.FeatureList?.Where(p => p.FeatureKey == FeatureType.REPLACE /* Replace Card */)?.First();
                // Replace and new-card rows appear only when their feature is available; otherwise
                // they reach the final null.
                if (key == CreditCardAccountDetailKeys.AccountReplaceCard && replace?.IsAvailable == true)
                    return new ReplaceCardViewModel(account.Id, true)
                    {
                        Enabled = account.IsClosed == false
                    };

                var newCard = account.FeatureList?.Where(p => p.FeatureKey == FeatureType.NEW /* New Card */)?.First();
                if (key == CreditCardAccountDetailKeys.AccountNewCard && newCard?.IsAvailable == true)
                    return new NewCardViewModel(account.Id, true)
                    {
                        Enabled = account.IsClosed == false
                    };
            }

            // With no feature list, null?.Count > 0 is false, and an empty list gives 0 > 0, also
            // false; either way the negation is true, so the new-card row is offered, enabled
            // unless the account is closed.
            if (key == CreditCardAccountDetailKeys.AccountNewCard && !(account.FeatureList?.Count > 0))
                return new NewCardViewModel(account.Id, true)
                {
                    Enabled = account.IsClosed == false
                };

            // Reward keys, for which a null value means the row is left out instead of shown
            // blank.
            var keys = new HashSet<string>
            {
                CreditCardAccountDetailKeys.AccountPointsAvailable,
                CreditCardAccountDetailKeys.AccountPointsToExpire,
                CreditCardAccountDetailKeys.AccountPointsExpirationDate,
                CreditCardAccountDetailKeys.CashBackExpirationDate,
                CreditCardAccountDetailKeys.AvailableCashbackAmount
            };

            // Maps each plain key to a formatter; amounts use the "C" format under
            // Culture.USEnglish, while dates, APRs, names and type pass through as the model's
            // strings.
            var dict = new Dictionary<string, Func<CreditCardInfo, string>>
            {
                {CreditCardAccountDetailKeys.AccountAvailable, i => i.AvailableBalance.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountBalance, i => i.Balance.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountCreditLimit, i => i.CreditLimit.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountPrimaryAccountHolder, i => i.PrimaryAccountHolder},
                {CreditCardAccountDetailKeys.AccountJointOwners, i => i.JointOwner},
                {CreditCardAccountDetailKeys.AccountName, i => i.Description},
                {CreditCardAccountDetailKeys.AccountType, i => i.AccountType},
                {CreditCardAccountDetailKeys.AccountNextPaymentDueDate, i => i.PaymentDueDate},
                {CreditCardAccountDetailKeys.AccountMinimumPaymentDue, i => i.MinimumPaymentDue.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountLastPaymentDate, i => i.LastPaymentDate},
                {CreditCardAccountDetailKeys.AccountLastStatementBalance, i => i.LastStatementBalance.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountAutoPaymentCategory, i => i.AutoPaymentCategory},
                {CreditCardAccountDetailKeys.AccountMerchandiseAPR, i => i.MerchandiseApr},
                {CreditCardAccountDetailKeys.AccountCashAdvanceAPR, i => i.CashAdvApr},
                {CreditCardAccountDetailKeys.AccountDateOfAutoTransfer, i => i.AutoTransferDate},
                {CreditCardAccountDetailKeys.AccountCashAdvanceBalance, i => i.CashAdvBalance.ToString("C", Culture.USEnglish)},
                {CreditCardAccountDetailKeys.AccountCashAdvanceAmountAvailable, i => i.CashAdvAvailable.ToString("C", Culture.USEnglish)},
            };

            // Descriptions containing "cash" in any case show bonus points as cash back, so "Cash
            // Rewards" show AvailableCashbackAmount. Other cards get the
            // three points rows instead.
            if (!String.IsNullOrWhiteSpace(account.Description) && account.Description.ToLower().Contains("cash"))
            {
                // The cash-back expiry reuses RewardPointsExpDate, the same field the points
                // branch shows as its expiration date; the three points keys get no entry here.
                dict.Add(CreditCardAccountDetailKeys.AvailableCashbackAmount, i => i.AvailableCashbackAmount.ToString("C", Culture.USEnglish));
                dict.Add(CreditCardAccountDetailKeys.CashBackExpirationDate, i => i.RewardPointsExpDate);
            }
            else
            {
                // For a description such as "Platinum", the two cash-back keys lack entries and
                // come back null.
                dict.Add(CreditCardAccountDetailKeys.AccountPointsAvailable, i => i.RedeemablePoints);
                dict.Add(CreditCardAccountDetailKeys.AccountPointsToExpire, i => i.DueToExpirePoints);
                dict.Add(CreditCardAccountDetailKeys.AccountPointsExpirationDate, i => i.RewardPointsExpDate);
            }

            if (dict.ContainsKey(key))
            {
                // Currency formatters always return text, so only the string fields can reach the
                // null check below.
                var value = dict[key](account);

                // This means that we don't want to display it so return null.        
                if (value == null && keys.Contains(key))
                    return null;
                // Non-reward keys with a null value still yield a row, with Value null.
                return new AccountInfoViewModel
                {
                    Name = key,
                    Value = value
                };
            }
            // Reached for keys with no entry: unavailable card actions and reward keys excluded by
            // the description branch.
            return null;
        }

        public MvxObservableCollection<AccountInfoViewModel> Visit(MortgageInfo info)
        {
            // IsFICS is tested first, so an account flagged both ways takes the mortgage path;
            // neither flag returns null.
            if(info.IsFICS)
                return GenerateMortgageAccountInfo(info);
            else if(info.IsDMI)
                return GenerateHelocAccountInfo(info);
            return null;
        }
    }
}
