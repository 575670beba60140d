/*
 * Builds the label and value rows shown on an account detail screen for mortgage, HELOC and loan
 * accounts, as the part of this visitor that returns an MvxObservableCollection of
 * AccountInfoViewModel. Each builder fixes an ordered list of key constants. The mortgage and
 * HELOC builders hand that list to a lazy iterator, which asks the single-key mapper for one row
 * per key and drops nulls. The mapper reads one MortgageInfo field per key, formats amounts to two
 * decimals under Culture.USEnglish, and omits rows whose nullable amount is empty. The contact
 * address row comes from the MvvmCross IoC container and fills itself in through a background
 * Initialize; Visit(LoanInfo) dispatches on the loan's type flags.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
    {
        /// <summary>
        /// Row set for a mortgage account, with 27 keys. Six of them (impound balance, impound
        /// payment, and year-to-date and last-year taxes and insurance) read nullable amounts and
        /// drop out when empty, so the result holds between 21 and 27 rows.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> GenerateMortgageAccountInfo(MortgageInfo info) 
        {
            // The order of this list is the display order, because the iterator yields rows in key
            // order and the collection keeps the order it receives.
            var keys = new List<string>()
            {
                MortgageAccountDetailKeys.AccountLoanNumber,
                MortgageAccountDetailKeys.AccountBorrowerName,
                MortgageAccountDetailKeys.AccountCoBorrowerName,
                MortgageAccountDetailKeys.AccountPropertyAddress,
                MortgageAccountDetailKeys.AccountLoanType,
                MortgageAccountDetailKeys.AccountFundingDate,
                MortgageAccountDetailKeys.AccountLoanTerm,
                MortgageAccountDetailKeys.AccountRemainingTerm,
                MortgageAccountDetailKeys.AccountInterestRate,
                MortgageAccountDetailKeys.AccountInterestType,
                MortgageAccountDetailKeys.AccountLoanAmount,
                MortgageAccountDetailKeys.AccountCurrentPrincipalBalance,
                MortgageAccountDetailKeys.AccountCurrentImpoundAccountBalance,
                MortgageAccountDetailKeys.AccountPaymentAmount,
                MortgageAccountDetailKeys.AccountImpoundPayment,
                MortgageAccountDetailKeys.AccountCurrentLateCharges,
                MortgageAccountDetailKeys.AccountTotalUnpaidLateCharges,
                MortgageAccountDetailKeys.AccountTotalPaymentAmount,
                MortgageAccountDetailKeys.AccountNextPaymentDue,
                MortgageAccountDetailKeys.AccountYTDPrincipalPaid,
                MortgageAccountDetailKeys.AccountYTDInterestPaid,
                MortgageAccountDetailKeys.AccountYTDTaxesPaid,
                MortgageAccountDetailKeys.AccountYTDInsurancePaid,
                MortgageAccountDetailKeys.AccountLastYearPrincipal,
                MortgageAccountDetailKeys.AccountLastYearInterest,
                MortgageAccountDetailKeys.AccountLastYearTaxesPaid,
                MortgageAccountDetailKeys.AccountLastYearInsurance,
            };

            // The collection constructor enumerates the lazy iterator here, so every row is built
            // before this method returns. A null info throws NullReferenceException at the first
            // key, since AccountLoanNumber reads info.LoanNumber.
            return new MvxObservableCollection<AccountInfoViewModel>(GenerateAccountInfo(keys, info));
        }

        /// <summary>
        /// Row set for a HELOC account, with 22 keys. Three of them (year-to-date taxes,
        /// year-to-date insurance and escrow balance) drop out when empty, and the address row is
        /// always produced, so the result holds between 19 and 22 rows.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> GenerateHelocAccountInfo(MortgageInfo info)
        {
            // AccountOriginalLoanAmount and AccountScheduledPayment format the same fields as the
            // mortgage list's AccountLoanAmount and AccountPaymentAmount, under different row
            // labels.
            var keys = new List<string>()
            {
                MortgageAccountDetailKeys.AccountLoanNumber,
                MortgageAccountDetailKeys.AccountBorrowerName,
                MortgageAccountDetailKeys.AccountCoBorrowerName,
                MortgageAccountDetailKeys.AccountPropertyAddress,
                MortgageAccountDetailKeys.AccountCurrentPrincipalBalance,
                MortgageAccountDetailKeys.AccountLoanOriginationDate,
                MortgageAccountDetailKeys.AccountLoanType,
                MortgageAccountDetailKeys.AccountFirstPaymentDueDate,
                MortgageAccountDetailKeys.AccountMaturityDate,
                MortgageAccountDetailKeys.AccountInterestRate,
                MortgageAccountDetailKeys.AccountOriginalLoanAmount,
                MortgageAccountDetailKeys.AccountNextPaymentDue,
                MortgageAccountDetailKeys.AccountPrincipalAndInterest,
                MortgageAccountDetailKeys.AccountScheduledPayment,
                MortgageAccountDetailKeys.AccountPrincipalReceived,
                MortgageAccountDetailKeys.AccountInterestReceived,
                MortgageAccountDetailKeys.AccountYTDPrincipalPaid,
                MortgageAccountDetailKeys.AccountYTDInterestPaid,
                MortgageAccountDetailKeys.AccountYTDTaxesPaid,
                MortgageAccountDetailKeys.AccountYTDInsurancePaid,
                MortgageAccountDetailKeys.AccountEscrowBalance,
                MortgageAccountDetailKeys.AccountAldevoAddressPhoneNumber,
            };

            // Because the last key is the address key, each call constructs a new
            // AddressRowViewModel and starts a new background Initialize for it.
            return new MvxObservableCollection<AccountInfoViewModel>(GenerateAccountInfo(keys, info));
        }

        /// <summary>
        /// This iterator is lazy. The rows, including any address row and its background Initialize,
        /// are only created when the MvxObservableCollection constructor enumerates it. Row order
        /// follows the order of keys.
        /// </summary>
        private IEnumerable<AccountInfoViewModel> GenerateAccountInfo(List<string> keys, MortgageInfo info)
        {
            // Keys are mapped one at a time. A key that appears twice in the list would produce
            // two rows.
            foreach (var key in keys)
            {
                // The string argument selects the single-key overload below. That overload returns
                // at most one row and never throws for an unknown key.
                var row = GenerateAccountInfo(key, info);
                // A null means the key is unknown or its nullable amount has no value, and the row
                // is skipped rather than shown blank.
                if (row != null)
                {
                    yield return row;
                }
            }
        }

        /// <summary>
        /// Matches the key against each constant in turn with string.Equals, which is ordinal and
        /// case-sensitive, and the first returning branch wins. Each row's Name is the key constant
        /// itself, so the label shown is the key string. A null key throws at the first comparison.
        /// </summary>
        private AccountInfoViewModel GenerateAccountInfo(string key, MortgageInfo info)
        {
            // Text fields such as the loan number and names are copied into Value unchanged, so a
            // null field gives a row with a null Value rather than a skipped row.
            if(key.Equals(MortgageAccountDetailKeys.AccountLoanNumber))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLoanNumber,
                    Value = info.LoanNumber,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountBorrowerName))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountBorrowerName,
                    Value = info.BorrowerName,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountCoBorrowerName))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountCoBorrowerName,
                    Value = info.CoBorrowerName,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountPropertyAddress))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountPropertyAddress,
                    Value = info.PropertyStreetAddress,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountLoanType))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLoanType,
                    Value = info.LoanType,
                };
            }

            // Date fields here and further down are assigned as they arrive and are not parsed or
            // reformatted.
            if (key.Equals(MortgageAccountDetailKeys.AccountFundingDate))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountFundingDate,
                    Value = info.Fundingdate,
                };
            }

            // Terms use the parameterless ToString and not the f2 format under Culture.USEnglish
            // that the amount rows use.
            if (key.Equals(MortgageAccountDetailKeys.AccountLoanTerm))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLoanTerm,
                    Value = info.LoanTerm.ToString(),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountRemainingTerm))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountRemainingTerm,
                    Value = info.RemainingTerm.ToString(),
                };
            }

            // The rate goes into Value as stored, with no percent formatting added here.
            if (key.Equals(MortgageAccountDetailKeys.AccountInterestRate))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountInterestRate,
                    Value = info.EffectiveInterestRate,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountInterestType))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountInterestType,
                    Value = info.InterestType,
                };
            }

            // f2 is fixed-point with exactly two decimals and no group separators, so an amount of
            // 1234.5 becomes 1234.50, with the decimal separator taken from Culture.USEnglish.
            if (key.Equals(MortgageAccountDetailKeys.AccountLoanAmount))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLoanAmount,
                    Value = info.OriginalLoanAmount.ToString("f2", Culture.USEnglish),
                };
            }

            // Same two-decimal formatting as above. These amount fields are read through directly,
            // so they are non-nullable, unlike those read through .Value.
            if (key.Equals(MortgageAccountDetailKeys.AccountCurrentPrincipalBalance))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountCurrentPrincipalBalance,
                    Value = info.CurrentPrincipalBalance.ToString("f2", Culture.USEnglish),
                };
            }

            // When ImpoundAccountBalance has no value, this block returns nothing and execution
            // continues to the later checks, which ends at the final return null.
            if (key.Equals(MortgageAccountDetailKeys.AccountCurrentImpoundAccountBalance))
            {
                if (info.ImpoundAccountBalance != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountCurrentImpoundAccountBalance,
                        Value = info.ImpoundAccountBalance.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            // Reads the same ScheduledPayment field as the AccountScheduledPayment branch further
            // down. Only the label differs.
            if (key.Equals(MortgageAccountDetailKeys.AccountPaymentAmount))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountPaymentAmount,
                    Value = info.ScheduledPayment.ToString("f2", Culture.USEnglish),
                };
            }

            // Same pattern as the impound balance: the row is included only when the nullable
            // payment has a value.
            if (key.Equals(MortgageAccountDetailKeys.AccountImpoundPayment))
            {
                if (info.ImpoundPayment != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountImpoundPayment,
                        Value = info.ImpoundPayment.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountCurrentLateCharges))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountCurrentLateCharges,
                    Value = info.LateCharge.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountTotalUnpaidLateCharges))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountTotalUnpaidLateCharges,
                    Value = info.TotalLateCharge.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountTotalPaymentAmount))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountTotalPaymentAmount,
                    Value = info.TotalPaymentAmount.ToString("f2", Culture.USEnglish),
                };
            }

            // The next due date is passed through unchanged, like the other date fields.
            if (key.Equals(MortgageAccountDetailKeys.AccountNextPaymentDue))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountNextPaymentDue,
                    Value = info.NextPaymentDate,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountYTDPrincipalPaid))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountYTDPrincipalPaid,
                    Value = info.YTDPrincipalPaid.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountYTDInterestPaid))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountYTDInterestPaid,
                    Value = info.YTDInterestPaid.ToString("f2", Culture.USEnglish),
                };
            }

            // Taxes and insurance, both year-to-date and last-year, are all nullable, and each is
            // omitted when empty rather than shown as 0.00.
            if (key.Equals(MortgageAccountDetailKeys.AccountYTDTaxesPaid))
            {
                if (info.YTDPropertyTaxesPaid != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountYTDTaxesPaid,
                        Value = info.YTDPropertyTaxesPaid.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountYTDInsurancePaid))
            {
                if (info.YTDHazardInsurancePaid != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountYTDInsurancePaid,
                        Value = info.YTDHazardInsurancePaid.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            // Last-year principal and interest are non-nullable and always appear, even when the
            // taxes and insurance rows beside them are omitted.
            if (key.Equals(MortgageAccountDetailKeys.AccountLastYearPrincipal))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLastYearPrincipal,
                    Value = info.LyPrincipalPaid.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountLastYearInterest))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLastYearInterest,
                    Value = info.LyInterestPaid.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountLastYearTaxesPaid))
            {
                if (info.LyPropertyTaxesPaid != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountLastYearTaxesPaid,
                        Value = info.LyPropertyTaxesPaid.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountLastYearInsurance))
            {
                if (info.LyHazardInsurancePaid != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountLastYearInsurance,
                        Value = info.LyHazardInsurancePaid.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            // The origination, first payment and maturity dates are requested only by the HELOC
            // list, and their values are copied unchanged.
            if (key.Equals(MortgageAccountDetailKeys.AccountLoanOriginationDate))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountLoanOriginationDate,
                    Value = info.LoanOriginationDate,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountFirstPaymentDueDate))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountFirstPaymentDueDate,
                    Value = info.FirstPaymentDueDate,
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountMaturityDate))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountMaturityDate,
                    Value = info.MaturityDate,
                };
            }

            // Formats the same OriginalLoanAmount as the AccountLoanAmount branch. For example,
            // 250000 gives 250000.00 under either label.
            if (key.Equals(MortgageAccountDetailKeys.AccountOriginalLoanAmount))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountOriginalLoanAmount,
                    Value = info.OriginalLoanAmount.ToString("f2", Culture.USEnglish),
                };
            }

            // The branches from here to the escrow balance serve HELOC keys and use the same
            // two-decimal format as the mortgage amounts.
            if (key.Equals(MortgageAccountDetailKeys.AccountPrincipalAndInterest))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountPrincipalAndInterest,
                    Value = info.PrincipalAndInterest.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountScheduledPayment))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountScheduledPayment,
                    Value = info.ScheduledPayment.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountPrincipalReceived))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountPrincipalReceived,
                    Value = info.PrincipalReceived.ToString("f2", Culture.USEnglish),
                };
            }

            if (key.Equals(MortgageAccountDetailKeys.AccountInterestReceived))
            {
                return new AccountInfoViewModel()
                {
                    Name = MortgageAccountDetailKeys.AccountInterestReceived,
                    Value = info.InterestReceived.ToString("f2", Culture.USEnglish),
                };
            }

            // Escrow balance is nullable and is omitted when empty, in the same way as the impound
            // amounts.
            if (key.Equals(MortgageAccountDetailKeys.AccountEscrowBalance))
            {
                if (info.EscrowBalance != null)
                {
                    return new AccountInfoViewModel()
                    {
                        Name = MortgageAccountDetailKeys.AccountEscrowBalance,
                        Value = info.EscrowBalance.Value.ToString("f2", Culture.USEnglish),
                    };
                }
            }

            // The contact address row does not read info. Its content comes from Initialize.
            if (key.Equals(MortgageAccountDetailKeys.AccountAldevoAddressPhoneNumber))
            {
                // Constructs a new instance through the MvvmCross container on every call, with
                // its constructor dependencies resolved from registered services.
                var addressRowViewModel = Mvx.IocConstruct<AddressRowViewModel>();

                // Initialize runs on the thread pool and is not awaited, so the row goes into the
                // list before Initialize finishes and its contents fill in later. An exception thrown
                // by Initialize is not observed here.
                _ = Task.Run(async () => await addressRowViewModel.Initialize());

                // Returned as an AccountInfoViewModel. Name and Value are not set here, so
                // anything it displays comes from its own code and Initialize.
                return addressRowViewModel;
            }

            // Reached when the key matches no branch, or when a nullable amount has no value. In
            // that second case execution falls through every later check. Either way the calling
            // iterator leaves that position out of the sequence.
            return null;
        }


        /// <summary>
        /// Investment accounts get null instead of a collection, so callers must handle a null
        /// result.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(InvestmentInfo info)
        {
            return null;
        }

        /// <summary>
        /// A placeholder account that is still loading likewise yields null and no rows.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(LoadingAccountInfo info)
        {
            return null;
        }

        /// <summary>
        /// Checks the four type flags in a fixed order, and the first true flag decides the
        /// builder. For example, if IsLoan and IsHeloc are both true, only GenerateLoanAccountInfo
        /// runs.
        /// </summary>
        public MvxObservableCollection<AccountInfoViewModel> Visit(LoanInfo info)
        {
            if(info.IsLoan)
            {
                // Plain loans use the loan key list below.
                return GenerateLoanAccountInfo(info);
            }

            if(info.IsHeloc)
            {
                // A HELOC that is a LoanInfo is sent to VisitLoanHelocOrAcl, not to
                // GenerateHelocAccountInfo above, which takes a MortgageInfo.
                return VisitLoanHelocOrAcl(info);
            }

            if(info.IsHelocFixedRate)
            {
                // The fixed-rate flag is checked only after IsLoan and IsHeloc are false.
                return VisitLoan(info);
            }

            if(info.IsHelocInterestOnly)
            {
                // The interest-only flag is the last flag checked.
                return VisitLoanCD(info);
            }

            // No type flag set, so no collection is returned.
            return null;
        }

        /// <summary>
        /// Row set for a plain loan, with 19 keys. The closed-date key comes from AccountDetailKeys
        /// and the others from LoanAccountDetailKeys, and the address key sits last.
        /// </summary>
        private MvxObservableCollection<AccountInfoViewModel> GenerateLoanAccountInfo(LoanInfo info)
        {
            // The blank lines only group the keys. The first group covers identity and balances,
            // the second covers dates, payments and interest, and the address row comes last.
            var keys = new List<string>()
            {
                AccountDetailKeys.AccountClosedDate,
                LoanAccountDetailKeys.AccountName,
                LoanAccountDetailKeys.AccountNumber,
                LoanAccountDetailKeys.AccountCurrentBalance,
                LoanAccountDetailKeys.AccountAvailableBalance,
                LoanAccountDetailKeys.AccountPrimaryAccountHolder,
                LoanAccountDetailKeys.AccountJointOwners,
                LoanAccountDetailKeys.AccountType,

                LoanAccountDetailKeys.AccountDateOpened,
                LoanAccountDetailKeys.AccountDateOriginalBalance,
                LoanAccountDetailKeys.AccountCreditLimit,
                LoanAccountDetailKeys.AccountNextPaymentDueDate,
                LoanAccountDetailKeys.AccountLastPaymentDate,
                LoanAccountDetailKeys.Payment,
                LoanAccountDetailKeys.AccountPayoffAmount,
                LoanAccountDetailKeys.AccountInterestRate,
                LoanAccountDetailKeys.AccountInterestYTD,
                LoanAccountDetailKeys.AccountInterestPreviousYTD,

                LoanAccountDetailKeys.AccountAldevoAddressPhoneNumber,
            };

            // These keys are passed to GetAccountDetails with the LoanInfo, not to the mortgage
            // iterator above, and the collection constructor enumerates whatever sequence it
            // returns.
            return new MvxObservableCollection<AccountInfoViewModel>(GetAccountDetails(keys, info));
        }
    }    
}
