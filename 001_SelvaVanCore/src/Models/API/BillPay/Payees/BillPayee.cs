/*
 * Bill-pay payee model that serves as an IToAccount target. Equality rests on PayeeId alone:
 * Equals, GetHashCode and the == and != operators all agree on it, so two payees with the same
 * PayeeId but different names or addresses compare equal and share a hash bucket. Scope and
 * PaymentMethod are serialized as enum names through StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Extensions;

namespace SelvaVan.Core.Models.API.BillPay.Payees
{
    public class BillPayee : IToAccount
    {
        public string PayeeId;
        public string NameOnAccount;
        public string AccountNumber;
        public string PayeeName;
        public string NickName;
        public bool Active;
        public string AddressLine1;
        public string AddressLine2;
        public string City;
        public string State;
        public string Country;
        public string ZipCode;
        public string Phone;
        public decimal LastPaidAmount;
        public DateTime? LastPaidDate;

        /// <summary>
        /// Serialized by name; keeps NOTSET when the JSON has no value for it.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public PayeeScope Scope = PayeeScope.NOTSET;

        [JsonConverter(typeof(StringEnumConverter))]
        public PaymentMethod PaymentMethod = PaymentMethod.NOTSET;

        public string FormattedAddress
        {
            get {
				// With lines "A" and blank, city "C", state "S" and zip "Z" this yields "A, C S
				// Z"; a blank AddressLine2 is skipped along with its comma.
				return AddressLine1 
					+ ", " 
                    + (string.IsNullOrWhiteSpace (AddressLine2) ? "" : AddressLine2 + ", ")
					+ City
					+ " "
					+ State
					+ " "
					+ ZipCode;
			}
        }

		public string ToDescription
		{
			get { return NickName.Or(PayeeName); }
		}
        
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is BillPayee))
                return false;

            var right = (BillPayee)obj;
			if (!(right.PayeeId == PayeeId))
				return false;

			return true;
        }

        public override int GetHashCode()
        {
            return PayeeId.GetHashCode();
        }

        public static bool operator ==(BillPayee left, BillPayee right)
        {
            // If either side is null the result is true only when both are null, which keeps
            // Equals from being called on a null left operand.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }

            return left.Equals(right);
        }

        public static bool operator !=(BillPayee left, BillPayee right)
        {
            return !(left == right);
        }
    }
}
