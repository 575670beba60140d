/*
 * Request and reply shapes for loading accounts. A Request carries one AccountsRequest per account
 * wanted. The Response exposes the typed account lists from its Info, with joint accounts returned
 * as ShareInfo.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SelvaVan.Core.Models.API.Account
{
    public sealed class Request : BaseAPIRequest
    {
        public IList<AccountsRequest> AccountsInfo;
    }

    public sealed class AccountsRequest
    {
        public string Id;
        /// <summary>
        /// Serialised as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AccountType AccountType;
        public bool LoadClosed;
        public bool IsLight;
        public bool FilterRequired;

        /// <summary>
        /// Closed accounts and filtering are off by default; IsLight is not set here and stays
        /// false.
        /// </summary>
        public AccountsRequest(string id, AccountType type)
        {
            LoadClosed = false;
            FilterRequired = false;
            Id = id;
            AccountType = type;
        }
    }

    public sealed class Response : BaseAPIResponse<AccountsResponse>
    {
        /// <summary>
        /// Each property reads Info directly, so Info must be non-null before any of them is read,
        /// or a NullReferenceException follows.
        /// </summary>
        public IList<ShareInfo> ShareList => Info.ShareList;
        public IList<LoanInfo> LoanList => Info.LoanList;
        public IList<CreditCardInfo> CreditCardList => Info.CreditCardList;
        public IList<MortgageInfo> MortgageList => Info.MortgageList;
        public IList<InvestmentInfo> InvestmentAccountList => Info.InvestmentAccountList;
        public IList<ShareInfo> JointAccountList => Info.JointAccountList;
        public decimal TotalDepositAmount => Info.TotalDepositAmount;
        /// <summary>
        /// SortOrder arrives here as a string, unlike the int SortOrder on each account.
        /// </summary>
        public string SortOrder => Info.SortOrder;
    }

    public sealed class AccountsResponse
    {
        public IList<ShareInfo> ShareList;
        public IList<LoanInfo> LoanList;
        public IList<CreditCardInfo> CreditCardList;
        public IList<MortgageInfo> MortgageList;
        public IList<InvestmentInfo> InvestmentAccountList;
        public IList<ShareInfo> JointAccountList;
        public decimal TotalDepositAmount;
        public string SortOrder;
    }
}
