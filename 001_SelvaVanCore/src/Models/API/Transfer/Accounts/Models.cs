/*
 * Holds the transfer-account list and the account record used on either side of a transfer.
 * TransferAccountInfo acts as both a from-account and a to-account through one trimmed
 * Description, and the SubmitTransfer and TransferDates requests embed it. Equality compares
 * values across several identifying and display fields, with matching == and != operators and a
 * consistent hash.
 */
using SelvaVan.Core.ViewModels.Table;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System;
using System.Linq;
using SelvaVan.Core.Models.API.Transfer.Accounts;

namespace SelvaVan.Core.Models.API.Transfer.Accounts
{
    public class Response : BaseAPIResponse<IList<TransferAccountInfo>>
    {
        /// <summary>
        /// List of PayeeAccounts accounts
        /// </summary>
        /// <value>The accounts.</value>
		public IList<TransferAccountInfo> Accounts => Info;
    }

    public class TransferAccountInfo : BaseAPIRequest, IFromAccount, IToAccount
    {
        public string AccountId;
        public string AccountNumber;

        [JsonConverter(typeof(StringEnumConverter))]
        public TransferAccountType AccountType;
        public string LastName;
        public decimal Balance;

        /// <summary>
        /// Kept out of JSON, so only the Description property is read and written; deserializing
        /// therefore runs the setter and trims the incoming text.
        /// </summary>
        [JsonIgnore]
        private string description;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                // Keeps only the text before the first "-": "Checking - 1234" becomes "Checking ",
                // and leading dashes are skipped. Assigning null stores null.
                string[] inputArray = new string[1];
                inputArray[0] = "-";
                string[] split = value?.Split(inputArray, StringSplitOptions.RemoveEmptyEntries);
                // Empty text, or text made only of dashes, leaves no entries, so FirstOrDefault
                // stores null.
                description = split?.FirstOrDefault();
            }
        }
        public BaseAPIResponse.MessageStruct? Message;
        public bool IsAvailable;

        public string NickName;
        public string FullName;

        [JsonIgnore]
        public string FromDescription => Description;

        [JsonIgnore]
        public string ToDescription => Description;


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var payee = obj as TransferAccountInfo;
            if (payee is null)
            {
                return false;
            }

            // Message, FullName and the text after the dash are not compared, so two records that
            // differ only there are equal.
            return AccountId == payee.AccountId
                   && AccountNumber == payee.AccountNumber
                   && AccountType == payee.AccountType
                   && LastName == payee.LastName
                   && Balance == payee.Balance
                   && Description == payee.Description
                   && IsAvailable == payee.IsAvailable
                   && NickName == payee.NickName;
        }

        public override int GetHashCode()
        {
            // Equal records share both AccountNumber and AccountId, so hashing whichever one is
            // chosen gives equal records the same hash.
            return AccountNumber == null ? AccountId.GetHashCode() : AccountNumber.GetHashCode();
        }

        public static bool operator ==(TransferAccountInfo a, TransferAccountInfo b)
        {
            // `is null` doesn't call this operator, so there is no recursion; if either side is
            // null, the result is true only when both are.
            if (a is null || b is null)
                return Equals(a, b);
            else
                return a.Equals(b);
        }

        public static bool operator !=(TransferAccountInfo a, TransferAccountInfo b) => !(a == b);
    }
}
