/*
 * Account models returned by the accounts API, arranged as a class tree under BaseAccountInfo.
 * Share, loan and credit-card accounts get balance and holder fields through AccountInfo, while
 * mortgage and investment accounts derive from BaseAccountInfo directly and lack them. Each
 * concrete class overrides both Accept overloads to call the Visit overload for its own type, so
 * code can branch on account kind through AccountVisitor without casts. Share and loan classes
 * turn their integer Type into boolean category flags inside the Type setter.
 */
using System;
using System.Collections.Generic;
using SelvaVan.Core.Models.API.CardManagement.FeatureList;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;

namespace SelvaVan.Core.Models.API.Account
{
    /// <summary>
    /// Root of all account models; its Accept defaults do nothing and return default(T), so an
    /// object that is only a BaseAccountInfo is ignored by visitors.
    /// </summary>
    public class BaseAccountInfo
    {
        public string Id;
        /// <summary>
        /// Initialised to an empty string so it is non-null unless something assigns null.
        /// </summary>
        public string AccountTypeDescription = "";
        public int SortOrder;
        public IList<FeatureListInfo> FeatureList;
        /// <summary>
        /// Defaults to Id; the virtual lets a subclass supply a prefixed form instead.
        /// </summary>
        public virtual string PrefixedAccountID => Id;
        /// <summary>
        /// Accounts count as open unless a subclass overrides this, as ShareInfo and MortgageInfo
        /// do.
        /// </summary>
        public virtual bool IsClosed => false;
        public virtual void Accept(AccountVisitor v) { }
        public virtual T Accept<T>(AccountVisitor<T> v) => default(T);
    }

    /// <summary>
    /// Placeholder account with no data of its own, given its own Visit overload so visitors can
    /// treat it apart from real accounts.
    /// </summary>
    public class LoadingAccountInfo : BaseAccountInfo
    {
        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);
    }

    /// <summary>
    /// Share account; the Type setter keeps the Is* category flags below in step with the numeric
    /// code.
    /// </summary>
    public sealed class ShareInfo : AccountInfo
    {
        public string AccountStatus;
        public string DividendRate;
        public decimal DividendYearToDate;
        public string AccountType;
        public string AuthorisedSigners;
        public string AccountNickName;
        public string Beneficiary;
        public string LastTransactionDate;
        public decimal DividendLast;
        public decimal DividendLastYearToDate;
        public string OverDraftSource;
        public int CourtesyPayMonthToDate;
        public int CourtesyPayYearToDate;
        public int NSFMonthToDate;
        public int NSFYearToDate;
        public int ShareCode;
        public int IrsCode;
        public decimal ContributionsYearToDate;
        public decimal PriorContributionsYearToDate;
        public decimal AllowableContributionThisYear;
        public decimal RequiredMinDistribution;
        public int ElectronicPhoneTransferMadeMonthToDate;
        public int ElectronicPhoneTransferRemainingMonthToDate;
        public decimal OriginalDeposit;
        public string DispositionAtMaturity;
        public string Apy;
        public string OriginalDepositDate;
        public string CloseDate;

        /// <summary>
        /// In this file these flags are written only by the Type setter, so they reflect the last
        /// Type assigned.
        /// </summary>
        public bool IsHSA;
        public bool IsCertificate;
        public bool IsRetirement;
        public bool IsRetirementCertificate;
        public bool IsSavings;
        public bool IsChecking;
        public bool IsSupplementalSavings;
        public bool IsMortgage;

        /// <summary>
        /// Closed only when AccountStatus is non-blank and equals the closed-status resource text
        /// exactly, using a case-sensitive ordinal comparison.
        /// </summary>
        public override bool IsClosed => !string.IsNullOrWhiteSpace(AccountStatus) && AccountStatus.Equals(Properties.AppResources.CLOSED_ACCOUNT_STATUS);
        int _type;
        public override int Type
        {
            get { return _type; }
            set
            {
                // Stored first because the checks below read Type, whose getter returns _type, so
                // they see the new value.
                _type = value;
                // Every flag is reassigned on each set, so a previous code's flag is cleared. The
                // code lists don't overlap, so at most one flag is true: Type 62 sets only
                // IsChecking, and a code in no list leaves every flag false.
                IsHSA = (Type == 23 ||
                         Type == 22 ||
                         Type == 24 ||
                         Type == 25);

                IsCertificate = (Type == 26 || Type == 14 || Type == 27 || Type == 28 || Type == 29 || Type == 30 || Type == 31 || Type == 32 || Type == 33);

                IsRetirementCertificate = (Type == 9 || Type == 11 || Type == 34 || Type == 35 || Type == 36 ||
                                           Type == 37 || Type == 38 || Type == 39 || Type == 40 || Type == 41 ||
                                           Type == 42 || Type == 43 || Type == 44 || Type == 45 || Type == 46 ||
                                           Type == 47 || Type == 48 || Type == 49 || Type == 50 || Type == 51 ||
                                           Type == 52 || Type == 53 || Type == 54 || Type == 55 || Type == 56 ||
                                           Type == 57 || Type == 58);

                IsRetirement = (Type == 21 || Type == 59 || Type == 60 || Type == 61);
                IsSavings = (Type == 4);
                IsChecking = (Type == 62);
                IsSupplementalSavings = (Type == 63);
                IsMortgage = (Type == 64);
            }
        }

        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);
    }

    /// <summary>
    /// Shared base for loans and credit cards, adding due-date and limit fields; Type and Accept
    /// are left to the sealed subclasses.
    /// </summary>
    public abstract class CreditLoanInfo : AccountInfo
    {
        public string PaymentDueDate;
        public decimal CreditLimit;
        public string LastPaymentDate;
    }

    public sealed class LoanInfo : CreditLoanInfo
    {
        public string LoanType;
        public string InterestRate;
        public decimal InterestYearToDate;
        public decimal PaymentAmount;
        public string FriendlyName;
        public decimal OriginalBalance;
        public string CreditExpirationDate;
        public decimal InterestLastYearToDate;
        public decimal PayOffAmount; 
        public int DrawPeriodRemainingDays;
        public string HelocMaturityAlert;
        public string CloseDate;

        public bool IsLoan;
        public bool IsHeloc;
        public bool IsHelocFixedRate;
        public bool IsHelocInterestOnly;

        int _type;
        public override int Type
        {
            get { return _type; }
            set
            {
                _type = value;
                // Codes are read per class: 62 marks a loan here but checking on ShareInfo. As on
                // ShareInfo, the lists are disjoint and each flag is rewritten on every set, so
                // Type 53 sets only IsHelocFixedRate and leaves IsLoan and IsHeloc false.
                IsLoan = (Type == 26 || Type == 17 ||
                          Type == 71 || Type == 72 ||
                          Type == 24 || Type == 25 ||
                          Type == 75 || Type == 76 ||
                          Type == 62 || Type == 16 ||
                          Type == 63 || Type == 66 ||
                          Type == 8 || Type == 6 ||
                          Type == 67 || Type == 68 ||
                          Type == 69 || Type == 70 ||
                          Type == 19 || Type == 64 ||
                          Type == 73 || Type == 74 ||
                          Type == 18 || Type == 65 ||
                          Type == 21 || Type == 59 ||
                          Type == 3 || Type == 7 ||
                          Type == 77 || Type == 78);

                IsHeloc = (Type == 47 || 
                           Type == 79 || 
                           Type == 80);

                IsHelocFixedRate = (Type == 53);

                IsHelocInterestOnly = (Type == 54);
            }
        }

        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);
    }

    public sealed class CreditCardInfo : CreditLoanInfo
    {
        public string ExternalStatus;
        public string CashAdvApr;
        public string MerchandiseApr;
        public string CardType;
        public decimal MinimumPaymentDue;
        public string PrimaryCardHolder;
        public string AccountType;
        public string RedeemablePoints;
        public string DueToExpirePoints;
        public string RewardPointsExpDate;
        public decimal LastStatementBalance;
        public decimal CashAdvAvailable;
        public decimal CashAdvBalance;
        public string AutoTransferDate;
        public string JointOwner;
        public string AutoPaymentCategory;
        public string CardIssued;
        int _type;
        /// <summary>
        /// Plain storage; unlike shares and loans, setting Type derives no flags.
        /// </summary>
        public override int Type { get { return _type; } set { _type = value; } }
        public decimal AvailableCashbackAmount;
        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);
    }

    /// <summary>
    /// Derives from BaseAccountInfo, not AccountInfo, so it has no Type or Balance; its amounts and
    /// dates are its own fields.
    /// </summary>
    public class MortgageInfo : BaseAccountInfo
    {
        /// <summary>
        /// Closed when the status equals the inactive-status resource text, not the closed-status
        /// text that ShareInfo uses.
        /// </summary>
        public override bool IsClosed => !string.IsNullOrWhiteSpace(AccountStatus) && AccountStatus.Equals(Properties.AppResources.INACTIVE_ACCOUNT_STATUS);

        public string AccountStatus;
        public string LoanNumber;
        public string VendorPrefix;
        public decimal CurrentPrincipalBalance;
        public string EffectiveInterestRate;
        public string NextPaymentDate;
        public decimal YTDInterestPaid;
        public string Description;
        public decimal TotalPaymentAmount;
        public string PropertyStreetAddress;
        public string PropertyCity;
        public string PropertyStateCode;
        public string PropertyZipCode;
        public string BorrowerName;
        public string CoBorrowerName;
        public string LoanOriginationDate;
        public string LoanType;
        public string MaturityDate;
        public string FirstPaymentDueDate;
        public string PayOffInfo;
        public string PaymentMethod;
        public decimal PrincipalAndInterest;
        public decimal ScheduledPayment;
        public decimal PrincipalReceived;
        public decimal InterestReceived;
        public decimal LateCharge;
        public decimal TotalLateCharge;
        public decimal YTDPrincipalPaid;
        /// <summary>
        /// These amounts are nullable, so a missing value can stay null instead of reading as zero.
        /// </summary>
        public decimal? YTDPropertyTaxesPaid;
        public decimal? YTDHazardInsurancePaid;
        public decimal OriginalLoanAmount;
        public string Fundingdate;
        public int LoanTerm;
        public int RemainingTerm;
        public string InterestType;
        public decimal? ImpoundAccountBalance;
        public decimal? ImpoundPayment;
        public decimal LyPrincipalPaid;
        public decimal LyInterestPaid;
        public decimal? LyPropertyTaxesPaid;
        public decimal? LyHazardInsurancePaid;
        public decimal? EscrowBalance;
        public decimal LyUnreportedInterest;

        /// <summary>
        /// Both flags are exact, case-sensitive comparisons of VendorPrefix; a prefix matching
        /// neither value leaves both false.
        /// </summary>
        public bool IsFICS => VendorPrefix == "FID";

        public bool IsDMI => VendorPrefix == Properties.AppResources.DNB_PREFIX;

        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);
    }

    /// <summary>
    /// Investment account holding a list of InvestmentFMVInfo product entries; like MortgageInfo,
    /// it sits directly under BaseAccountInfo.
    /// </summary>
    public class InvestmentInfo : BaseAccountInfo
    {
        /// <summary>
        /// HSA is the first member, so an InvestmentType that is never assigned reads as HSA, not
        /// Unknown.
        /// </summary>
        public enum InvestmentTypeInfo { HSA, SELF, Unknown };
        public InvestmentTypeInfo InvestmentType;

        public IList<InvestmentFMVInfo> InvestFMVList;

        public override void Accept(AccountVisitor v) => v.Visit(this);
        public override T Accept<T>(AccountVisitor<T> v) => v.Visit(this);

        public sealed class InvestmentFMVInfo
        {
            public string ProductDesc;
            public decimal ProductFMV;
            public DateTime ProductBalanceDate;
        }
    }

    /// <summary>
    /// Common base for share, loan and credit-card accounts; Type is abstract, so each subclass
    /// keeps its own backing field and decides what setting it triggers.
    /// </summary>
    public abstract class AccountInfo : BaseAccountInfo
    {
        public string Description;
        public decimal Balance;
        public decimal AvailableBalance;
        public string TypePrefix;
        public AccountRuntimeType RuntimeType;
        /// <summary>
        /// Dates here are strings, not DateTime, so any parsing is left to callers.
        /// </summary>
        public string MaturityDate;
        public string PrimaryAccountHolder;
        public string JointAccountHolder;
        public string OpenDate;
        public string MaskedMICRAcctNumber;
        public abstract int Type { get; set; }
    }
}
