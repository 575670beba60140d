/*
 * Payee lookup in which the request carries one ActiveACHPayee flag and the response lists payees.
 * A payee's identity is its account number plus routing number: Equals, GetHashCode and both
 * operators use only that pair, so lookups ignore nickname, status and ids.
 */
using SelvaVan.Core.Models.API.Transfer.GetTransferPayee;
using System.Collections.Generic;
using System;

namespace SelvaVan.Core.Models.API.Transfer.GetTransferPayee
{
    public class Request : BaseAPIRequest
    {
        /// <summary>
        /// Stays false unless the caller sets it.
        /// </summary>
        public bool ActiveACHPayee = false;
    }

    public class Response : BaseAPIResponse<IList<TransferPayeeInfo>>
    {
        /// <summary>
        /// List of PayeeAccounts accounts represented as TransferPayeeInfo
        /// </summary>
        /// <value>The accounts.</value>
		public IList<TransferPayeeInfo> Accounts => Info;
    }

    public class TransferPayeeInfo
    {
        public string PayeeId;
        public string AccountNumber;
        public string RoutingNumber;
        public string AccountNickName;
        public string AccountType;
        public string InstitutionName;
        public string FullName;
        public string HostId;
        public PayeeStatus PayeeStatus;
        public VerificationStatus VerificationStatus;
        public TransferAccountType TransferAccountType;

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var payee = obj as TransferPayeeInfo;
            // This uses the overloaded ==, which reaches object.Equals and is true only when payee
            // is null.
            if (payee == null)
            {
                return false;
            }

            return payee.AccountNumber == AccountNumber && payee.RoutingNumber == RoutingNumber;
        }

        public override int GetHashCode()
        {
            // XOR of the hashes of the same two fields that Equals compares, so equal payees hash
            // alike.
            return AccountNumber.GetHashCode() ^ RoutingNumber.GetHashCode();
        }

        public static bool operator ==(TransferPayeeInfo left, TransferPayeeInfo right)
        {
            if (left is null || right is null)
                return Equals(left, right);
            else
                return left.Equals(right);
        }

        public static bool operator !=(TransferPayeeInfo left, TransferPayeeInfo right) => !(left == right);

    }
}
