using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.Models.API.Account.Enums;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Builds the detail row for one key, or returns null when that row should not be shown for
        /// this card.
        /// </summary>
        private AccountInfoViewModel getAccountInfoViewModel(string key, CreditCardInfo account)
        {
            if (account.FeatureList != null && account.FeatureList.Count > 0)
            {
                // First throws when no feature has this id, so a non-empty feature list must
                // contain ids 1 through 4 or every key fails here.
                var reportCardLost = account.FeatureList?.First(p => p.Id == "2" /* Report Card Lost/Stolen */);
                if (key == CreditCardAccountDetailKeys.AccountReportCardLostStolen)
                {
                    if(reportCardLost?.IsAvailable == true)
                        return new ReportCardLostOrStolenInfoViewModel(account.Id, true)
                        {
                            Enabled = account.IsClosed == false
                        };
                }

                // Looked up before the key check, so every key needs an "Activate Card" entry
                // whenever the list is non-empty.
                var activateCard = account.FeatureList.First(p => p.Id == "1" /* Activate Card */);
                if (key == CreditCardAccountDetailKeys.AccountActivateCard)
                {
                    var activateCardViewModel = new ActivateCardViewModel(activateCard.IsAvailable);
                    if (!activateCard.IsAvailable)
                        activateCardViewModel.FeatureUnavailableMessage = activateCard.Messages?.Where(p => p.Code == "00")?.First().Message;
                    return activateCardViewModel;
                }

                var replace = account.FeatureList?.Where(p => p.Id == "3" /* Replace Card */)?.First();
                if (key == CreditCardAccountDetailKeys.AccountReplaceCard && replace?.IsAvailable == true)
                    return new ReplaceCardViewModel(account.Id, true)
                    {
                        Enabled = account.IsClosed == false
                    };

                var newCard = account.FeatureList?.Where(p => p.Id == "4" /* New Card */)?.First();
                if (key == CreditCardAccountDetailKeys.AccountNewCard && newCard?.IsAvailable == true)
                    return new NewCardViewModel(account.Id, true)
                    {
                        Enabled = account.IsClosed == false
                    };
            }

            // A card with no feature list still gets an enabled New Card row unless the account is
            // closed.
            if (key == CreditCardAccountDetailKeys.AccountNewCard)
                return new NewCardViewModel(account.Id, true)
                {
                    Enabled = account.IsClosed == false
                };

            // Optional reward rows: a null value for these keys hides the row, while other keys
            // still show a row with a null value.
            var keys = new HashSet<string>
            {
                CreditCardAccountDetailKeys.AccountPointsAvailable,
                CreditCardAccountDetailKeys.AccountPointsToExpire,
                CreditCardAccountDetailKeys.AccountPointsExpirationDate,
                CreditCardAccountDetailKeys.CashBackExpirationDate,
                CreditCardAccountDetailKeys.AvailableCashbackAmount
            };

            var dict = new Dictionary<string, Func<CreditCardInfo, string>>
            {
                {CreditCardAccountDetailKeys.AccountAvailable, i => i.Available},
                {CreditCardAccountDetailKeys.AccountBalance, i => i.AvailableBalance},
                {CreditCardAccountDetailKeys.AccountCreditLimit, i => i.CreditLimitAmount},
                {CreditCardAccountDetailKeys.AccountPrimaryAccountHolder, i => i.PrimaryAccountHolder},
                {CreditCardAccountDetailKeys.AccountJointOwners, i => i.JointOwners},
                {CreditCardAccountDetailKeys.AccountName, i => i.DisplayName},
                {CreditCardAccountDetailKeys.AccountType, i => i.Type},
                {CreditCardAccountDetailKeys.AccountNextPaymentDueDate, i => i.NextPaymentAmountDue.DueDateString()},
                {CreditCardAccountDetailKeys.AccountMinimumPaymentDue, i => i.NextPaymentAmountDue.MinimumAmountDue},
                {CreditCardAccountDetailKeys.AccountLastPaymentDate, i => i.LastPaymentAmountDue.PostedDateString()},
                {CreditCardAccountDetailKeys.AccountLastStatementBalance, i => i.LastPaymentAmountDue.PostedAmount},
                {CreditCardAccountDetailKeys.AccountAutoPaymentCategory, i => i.AutoPaymentCategory},
                {CreditCardAccountDetailKeys.AccountMerchandiseAPR, i => i.MerchandiseAPR},
                {CreditCardAccountDetailKeys.AccountCashAdvanceAPR, i => i.CashAdvanceAPR},
                {CreditCardAccountDetailKeys.AccountDateOfAutoTransfer, i => i.DateOfAutoTransfer},
                {CreditCardAccountDetailKeys.AccountCashAdvanceBalance, i => i.CashAdvanceBalance},
                {CreditCardAccountDetailKeys.AccountCashAdvanceAmountAvailable, i => i.AvailableCash},
            };

            // Descriptions containing "cash" in any case show bonus points as cash back, so "Cash
            // Rewards" maps AvailableBonusPoints to AvailableCashbackAmount. Other cards get the
            // three points rows instead.
            if (!String.IsNullOrWhiteSpace(account.Description) && account.Description.ToLower().Contains("cash"))
            {
                dict.Add(CreditCardAccountDetailKeys.AvailableCashbackAmount, i => i.AvailableBonusPoints);
                dict.Add(CreditCardAccountDetailKeys.CashBackExpirationDate, i => i.BonusPointsExpirationDate);
            }
            else
            {
                dict.Add(CreditCardAccountDetailKeys.AccountPointsAvailable, i => i.AvailableBonusPoints);
                dict.Add(CreditCardAccountDetailKeys.AccountPointsToExpire, i => i.BonusPointsToExpire);
                dict.Add(CreditCardAccountDetailKeys.AccountPointsExpirationDate, i => i.BonusPointsExpirationDate);
            }

            // Keys outside the map, including action keys whose feature is unavailable, produce no
            // row.
            if (dict.ContainsKey(key))
            {
                var value = dict[key](account);

                // This means that we don't want to display it so return null.        
                if (value == null && keys.Contains(key))
                    return null;
                return new AccountInfoViewModel
                {
                    Name = key,
                    Value = value
                };
            }
            return null;
        }

        /// <summary>
        /// FICS is checked before DMI, so a mortgage flagged as both uses the FICS builder. A
        /// mortgage flagged as neither yields null.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(MortgageInfo info)
        {
            if(info.IsFICS)
                return accountInfoForFICS(info);
            else if(info.IsDMI)
                return mortgageDetail(info);
            return null;
        }
    }
}
