/*
 * Builds the ordered label-and-value rows of an account detail screen for loan and share accounts.
 * Each Visit method fixes an ordered list of field keys for one kind of account, and the order of
 * that list is the order of the rows. For loans, the list goes through GetAccountDetails, which
 * asks GetAccountDetail for one row per key and drops keys that yield null; the rows are then
 * copied into an MvxObservableCollection. Share accounts are first routed by Visit(ShareInfo) on
 * their type flags, and their key lists are handed to a VisitShareInfo overload in the same way.
 */
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq.Expressions;
using System.Net.Http;
using SelvaVan.Core.Models;
using SelvaVan.Core.Models.API.Account;
using MvvmCross.Platform;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;


namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
	public partial class AccountInfoAccountVisitor : AccountVisitor<MvxObservableCollection<AccountInfoViewModel>>
	{
		/// <summary>
		/// Key list for the loan kind that, alone among the three loan lists, includes the draw
		/// period countdown, credit limit expiration date and payoff amount rows. AccountClosedDate
		/// comes first so a closed account shows its close date at the top; for an open account
		/// that key yields no row.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitLoanCD(LoanInfo loan)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				LoanAccountDetailKeys.AccountName,
				LoanAccountDetailKeys.AccountNumber,
				LoanAccountDetailKeys.AccountCurrentBalance,
				LoanAccountDetailKeys.AccountAvailableBalance,
				LoanAccountDetailKeys.DrawPeriodCountdown,
				LoanAccountDetailKeys.CreditLimitExpirationDate,
				LoanAccountDetailKeys.AccountPrimaryAccountHolder,
				LoanAccountDetailKeys.AccountJointOwners,
				LoanAccountDetailKeys.AccountDateOpened,
				LoanAccountDetailKeys.AccountDateOriginalBalance,
				LoanAccountDetailKeys.AccountCreditLimit,
				LoanAccountDetailKeys.AccountNextPaymentDueDate,
				LoanAccountDetailKeys.Payment,
				LoanAccountDetailKeys.AccountLastPaymentDate,
				LoanAccountDetailKeys.AccountPayoffAmount,
				LoanAccountDetailKeys.AccountInterestRate,
				LoanAccountDetailKeys.AccountInterestYTD,
				LoanAccountDetailKeys.AccountInterestPreviousYTD,
				LoanAccountDetailKeys.AccountAldevoAddressPhoneNumber,
			};

			// GetAccountDetails is a lazy iterator, and the collection constructor enumerates it
			// once, so every GetAccountDetail call, including building the address row, happens
			// here.
			return new MvxObservableCollection<AccountInfoViewModel>(GetAccountDetails(fields, loan));
		}

		/// <summary>
		/// Plain loan list: it has none of the countdown, expiration, maturity or payoff rows.
		/// Apart from that it matches the other two loan lists in order.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitLoan(LoanInfo loan)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				LoanAccountDetailKeys.AccountName,
				LoanAccountDetailKeys.AccountNumber,
				LoanAccountDetailKeys.AccountCurrentBalance,
				LoanAccountDetailKeys.AccountAvailableBalance,
				LoanAccountDetailKeys.AccountPrimaryAccountHolder,
				LoanAccountDetailKeys.AccountJointOwners,
				LoanAccountDetailKeys.AccountDateOpened,
				LoanAccountDetailKeys.AccountDateOriginalBalance,
				LoanAccountDetailKeys.AccountCreditLimit,
				LoanAccountDetailKeys.AccountNextPaymentDueDate,
				LoanAccountDetailKeys.Payment,
				LoanAccountDetailKeys.AccountLastPaymentDate,
				LoanAccountDetailKeys.AccountInterestRate,
				LoanAccountDetailKeys.AccountInterestYTD,
				LoanAccountDetailKeys.AccountInterestPreviousYTD,
				LoanAccountDetailKeys.AccountAldevoAddressPhoneNumber,
			};

			return new MvxObservableCollection<AccountInfoViewModel>(GetAccountDetails(fields, loan));
		}

		/// <summary>
		/// Loan list that adds CreditLimitExpirationDate and MaturityAlert after the balances but
		/// has no payoff amount row.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitLoanHelocOrAcl(LoanInfo loan)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				LoanAccountDetailKeys.AccountName,
				LoanAccountDetailKeys.AccountNumber,
				LoanAccountDetailKeys.AccountCurrentBalance,
				LoanAccountDetailKeys.AccountAvailableBalance,
				LoanAccountDetailKeys.CreditLimitExpirationDate,
				LoanAccountDetailKeys.MaturityAlert,
				LoanAccountDetailKeys.AccountPrimaryAccountHolder,
				LoanAccountDetailKeys.AccountJointOwners,
				LoanAccountDetailKeys.AccountDateOpened,
				LoanAccountDetailKeys.AccountDateOriginalBalance,
				LoanAccountDetailKeys.AccountCreditLimit,
				LoanAccountDetailKeys.AccountNextPaymentDueDate,
				LoanAccountDetailKeys.Payment,
				LoanAccountDetailKeys.AccountLastPaymentDate,
				LoanAccountDetailKeys.AccountInterestRate,
				LoanAccountDetailKeys.AccountInterestYTD,
				LoanAccountDetailKeys.AccountInterestPreviousYTD,
				LoanAccountDetailKeys.AccountAldevoAddressPhoneNumber,
			};

			return new MvxObservableCollection<AccountInfoViewModel>(GetAccountDetails(fields, loan));
		}

		/// <summary>
		/// Yields one row per key in the order given. A key that GetAccountDetail does not handle,
		/// or a closed date on an open account, is skipped rather than shown as an empty row. A key
		/// listed twice gives two rows.
		/// </summary>
		private IEnumerable<AccountInfoViewModel> GetAccountDetails(List<string> fields, LoanInfo info)
		{
			foreach (var field in fields)
			{
				var detail = GetAccountDetail(field, info);
				if (detail != null)
				{
					yield return detail;
				}
			}
		}

		/// <summary>
		/// Maps one key to one row by checking the key against each known constant in turn; the
		/// first match returns. Keys are compared with string.Equals, which is ordinal and
		/// case-sensitive, so a key must match a constant exactly. A null field or null info throws
		/// NullReferenceException. Unmatched keys return null.
		/// </summary>
		private AccountInfoViewModel GetAccountDetail(string field, LoanInfo info)
		{
			// The closed date row exists only for closed accounts. For an open account the
			// AccountClosedDate key falls through every later check and reaches the final return
			// null, so it is dropped.
			if (info.IsClosed)
			{
				if (field.Equals(AccountDetailKeys.AccountClosedDate))
				{
					return new AccountInfoViewModel
					{
						Name = AccountDetailKeys.AccountClosedDate,
						Value = info.CloseDate
					};
				}
			}

			// The row labelled with the account name takes its value from AccountTypeDescription,
			// not from a name field.
			if (field.Equals(LoanAccountDetailKeys.AccountName))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountName,
					Value = info.AccountTypeDescription
				};
			}

			// The account number row is its own view model type, so that the masked number can be
			// revealed by tapping it.
			if (field.Equals(LoanAccountDetailKeys.AccountNumber))
			{
				return new MicrNumberViewModel(info.MaskedMICRAcctNumber,
											   info);
			}

			// All money rows format with Constants.Format.Currency and the fixed Culture.USEnglish
			// culture, not the device's current culture. This keeps the currency symbol and
			// separators the same on every device.
			if (field.Equals(LoanAccountDetailKeys.AccountCurrentBalance))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountCurrentBalance,
					Value = info.Balance.ToString(Constants.Format.Currency,
												  Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountAvailableBalance))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountAvailableBalance,
					Value = info.AvailableBalance.ToString(Constants.Format.Currency,
														   Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountPrimaryAccountHolder))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountPrimaryAccountHolder,
					Value = info.PrimaryAccountHolder
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountJointOwners))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountJointOwners,
					Value = info.JointAccountHolder
				};
			}

			// AccountType is handled here, but none of the three loan key lists contains it, so
			// loan screens never show this row.
			if (field.Equals(LoanAccountDetailKeys.AccountType))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountType,
					Value = info.LoanType
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountDateOpened))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountDateOpened,
					Value = info.OpenDate
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountDateOriginalBalance))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountDateOriginalBalance,
					Value = info.OriginalBalance.ToString(Constants.Format.Currency,
														  Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountCreditLimit))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountCreditLimit,
					Value = info.CreditLimit.ToString(Constants.Format.Currency,
													  Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountNextPaymentDueDate))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountNextPaymentDueDate,
					Value = info.PaymentDueDate
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountLastPaymentDate))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountLastPaymentDate,
					Value = info.LastPaymentDate
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountPayoffAmount))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountPayoffAmount,
					Value = info.PayOffAmount.ToString(Constants.Format.Currency,
													   Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountInterestRate))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountInterestRate,
					Value = info.InterestRate
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountInterestYTD))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountInterestYTD,
					Value = info.InterestYearToDate.ToString(Constants.Format.Currency,
													   Culture.USEnglish)
				};
			}

			if (field.Equals(LoanAccountDetailKeys.AccountInterestPreviousYTD))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.AccountInterestPreviousYTD,
					Value = info.InterestLastYearToDate.ToString(Constants.Format.Currency,
													   Culture.USEnglish)
				};
			}

			// The address and phone row is its own view model type, taken from the MvvmCross IoC
			// container so that its constructor dependencies are injected. It is returned as is,
			// without a Name or Value set here.
			if (field.Equals(LoanAccountDetailKeys.AccountAldevoAddressPhoneNumber))
			{
				var view = Mvx.IocConstruct<AddressRowViewModel>();
				Task.Run(async () =>
				{
				});

				return view;
			}

			if (field.Equals(LoanAccountDetailKeys.DrawPeriodCountdown))
			{
				var result = new AccountInfoViewModel { Name = LoanAccountDetailKeys.DrawPeriodCountdown };
				// Interpolation turns the day count into text, for example 45 becomes "45". A null
				// value becomes an empty string. That text is passed to the Or extension with
				// "Unavailable" as its argument.
				result.Value = $"{info.DrawPeriodRemainingDays}".Or("Unavailable");
				return result;
			}

			// CreditExpirationDate is used as it comes from the model and is passed through Or
			// with "Unavailable", like the countdown row.
			if (field.Equals(LoanAccountDetailKeys.CreditLimitExpirationDate))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.CreditLimitExpirationDate,
					Value = info.CreditExpirationDate.Or("Unavailable")
				};
			}

			// The payment amount is first formatted as US-culture currency, and Or is applied to
			// the resulting string.
			if (field.Equals(LoanAccountDetailKeys.Payment))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.Payment,
					Value = info.PaymentAmount.ToString(Constants.Format.Currency,
													   Culture.USEnglish).Or("Unavailable")
				};
			}

			// Only the HELOC or ACL list requests this key, so only that screen shows the maturity
			// alert text.
			if (field.Equals(LoanAccountDetailKeys.MaturityAlert))
			{
				return new AccountInfoViewModel
				{
					Name = LoanAccountDetailKeys.MaturityAlert,
					Value = info.HelocMaturityAlert
				};
			}

			// Reached by any key that has no branch above, and by the closed date key on an open
			// account. GetAccountDetails filters this null out.
			return null;
		}

		/// <summary>
		/// Routes a share account to a key list by checking its type flags in a fixed order, and
		/// the first true flag wins. An account flagged both savings and checking gets the savings
		/// rows. If no flag is set, the method returns null instead of an empty collection, so
		/// callers must handle null.
		/// </summary>
		public MvxObservableCollection<AccountInfoViewModel> Visit(ShareInfo info)
		{
			if (info.IsSavings)
			{
				return VisitSavings(info);
			}
			if (info.IsChecking)
			{
				return VisitChecking(info);
			}
			if (info.IsSupplementalSavings)
			{
				return VisitSupplementalSavings(info);
			}
			if (info.IsMortgage)
			{
				return VisitMortgage(info);
			}
			// Retirement and HSA accounts, certificates and retirement certificates use separate
			// builders that take only the account, not a key list from this file.
			if (info.IsRetirement)
			{
				return VisitShareInfo(info);
			}
			if (info.IsHSA)
			{
				return VisitCheckingInfo(info);
			}
			if (info.IsCertificate)
			{
				return VisitCertificateInfo(info);
			}
			if (info.IsRetirementCertificate)
			{
				return VisitIRAInfo(info);
			}

			return null;
		}

		/// <summary>
		/// Savings list: card actions, beneficiaries and electronic transfer counts, but no
		/// nickname, courtesy pay or NSF rows. Rows appear in this order.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitSavings(ShareInfo info)
		{
			var fields = new List<string>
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
				ShareAccountDetailKeys.AccountJointOwners,
				ShareAccountDetailKeys.AccountBeneficiarys,
				ShareAccountDetailKeys.AccountType,
				ShareAccountDetailKeys.AccountLastTransactionDate,
				ShareAccountDetailKeys.AccountLastDividendEarned,
				ShareAccountDetailKeys.AccountYTDDividenEarned,
				ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
				ShareAccountDetailKeys.AccountCurrentDividendRate,
				ShareAccountDetailKeys.AccountOverdraftSource,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersMadeMonthToDate,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersRemainingMonthToDate,
				ShareAccountDetailKeys.AccountCurrentAPY,
				ShareAccountDetailKeys.AccountRoutingNumber,
				ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
			};

			// The key list and account go to the VisitShareInfo overload that takes both, which is
			// distinct from the single-argument one used for retirement accounts.
			return new MvxObservableCollection<AccountInfoViewModel>(VisitShareInfo(fields, info));
		}

		/// <summary>
		/// Same keys and order as VisitSavings, plus AccountNickname directly after AccountName.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitSupplementalSavings(ShareInfo info)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				ShareAccountDetailKeys.AccountName,
				ShareAccountDetailKeys.AccountNickname,
				ShareAccountDetailKeys.AccountNumber,
				ShareAccountDetailKeys.AccountReportCardLostStolen,
				ShareAccountDetailKeys.AccountActivateCard,
				ShareAccountDetailKeys.AccountReplaceCard,
				ShareAccountDetailKeys.AccountNewCard,
				ShareAccountDetailKeys.AccountCurrentBalance,
				ShareAccountDetailKeys.AccountAvailableBalance,
				ShareAccountDetailKeys.AccountPrimaryAccountHolder,
				ShareAccountDetailKeys.AccountJointOwners,
				ShareAccountDetailKeys.AccountBeneficiarys,
				ShareAccountDetailKeys.AccountType,
				ShareAccountDetailKeys.AccountLastTransactionDate,
				ShareAccountDetailKeys.AccountLastDividendEarned,
				ShareAccountDetailKeys.AccountYTDDividenEarned,
				ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
				ShareAccountDetailKeys.AccountCurrentDividendRate,
				ShareAccountDetailKeys.AccountOverdraftSource,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersMadeMonthToDate,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersRemainingMonthToDate,
				ShareAccountDetailKeys.AccountCurrentAPY,
				ShareAccountDetailKeys.AccountRoutingNumber,
				ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
			};

			return new MvxObservableCollection<AccountInfoViewModel>(VisitShareInfo(fields, info));
		}

		/// <summary>
		/// Checking list: it has a nickname, adds courtesy pay and NSF counts for month and year to
		/// date, and leaves out beneficiaries and the electronic transfer counts that the savings
		/// lists carry.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitChecking(ShareInfo info)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				ShareAccountDetailKeys.AccountName,
				ShareAccountDetailKeys.AccountNickname,
				ShareAccountDetailKeys.AccountNumber,
				ShareAccountDetailKeys.AccountReportCardLostStolen,
				ShareAccountDetailKeys.AccountActivateCard,
				ShareAccountDetailKeys.AccountReplaceCard,
				ShareAccountDetailKeys.AccountNewCard,
				ShareAccountDetailKeys.AccountCurrentBalance,
				ShareAccountDetailKeys.AccountAvailableBalance,
				ShareAccountDetailKeys.AccountPrimaryAccountHolder,
				ShareAccountDetailKeys.AccountJointOwners,
				ShareAccountDetailKeys.AccountType,
				ShareAccountDetailKeys.AccountLastTransactionDate,
				ShareAccountDetailKeys.AccountLastDividendEarned,
				ShareAccountDetailKeys.AccountYTDDividenEarned,
				ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
				ShareAccountDetailKeys.AccountCurrentDividendRate,
				ShareAccountDetailKeys.AccountOverdraftSource,
				ShareAccountDetailKeys.AccountCourtesyPayMonthToDate,
				ShareAccountDetailKeys.AccountCourtesyYTD,
				ShareAccountDetailKeys.AccountCurrentAPY,
				ShareAccountDetailKeys.AccountNSFMonthToDate,
				ShareAccountDetailKeys.AccountNSFYTD,
				ShareAccountDetailKeys.AccountRoutingNumber,
				ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
			};

			return new MvxObservableCollection<AccountInfoViewModel>(VisitShareInfo(fields, info));
		}

		/// <summary>
		/// Mortgage share list: it has no account number, nickname, card action or overdraft rows.
		/// It keeps the dividend, transfer count and routing number rows.
		/// </summary>
		private MvxObservableCollection<AccountInfoViewModel> VisitMortgage(ShareInfo info)
		{
			var fields = new List<string>
			{
				AccountDetailKeys.AccountClosedDate,

				ShareAccountDetailKeys.AccountName,
				ShareAccountDetailKeys.AccountCurrentBalance,
				ShareAccountDetailKeys.AccountAvailableBalance,
				ShareAccountDetailKeys.AccountPrimaryAccountHolder,
				ShareAccountDetailKeys.AccountJointOwners,
				ShareAccountDetailKeys.AccountType,
				ShareAccountDetailKeys.AccountLastTransactionDate,
				ShareAccountDetailKeys.AccountLastDividendEarned,
				ShareAccountDetailKeys.AccountYTDDividenEarned,
				ShareAccountDetailKeys.AccountPreviousYTDDividendEarned,
				ShareAccountDetailKeys.AccountCurrentDividendRate,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersMadeMonthToDate,
				ShareAccountDetailKeys.AccountNumberOfElectronicTransfersRemainingMonthToDate,
				ShareAccountDetailKeys.AccountRoutingNumber,
				ShareAccountDetailKeys.AccountAldevoAddressPhoneNumber
			};

			// Built the same way as the other share lists, so the row order follows the key list
			// above.
			return new MvxObservableCollection<AccountInfoViewModel>(VisitShareInfo(fields, info));
		}
	}
}
