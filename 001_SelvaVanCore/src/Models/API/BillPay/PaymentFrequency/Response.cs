/*
 * Response listing payment frequency choices, each PaymentFrequency identified by its Id. Equals,
 * GetHashCode and the == and != operators all use Id only, so comparisons and dictionary or list
 * lookups match on Id whatever Value or DisplayValue hold.
 */
using System;
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.BillPay.PaymentFrequency
{
    public class Response : BaseAPIResponse<IList<PaymentFrequency>>
    {
        public IList<PaymentFrequency> Frequencies
        {
           get { return Info; }
        }
    }

    public class PaymentFrequency
    {
		/// <summary>
		/// Shared default Id; as static readonly it is read at runtime rather than compiled into
		/// callers.
		/// </summary>
		public static readonly string DefaultID = "1";

        public string Id;

        public string Value;

        public string DisplayValue;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (!(obj is PaymentFrequency))
                return false;

            var right = (PaymentFrequency) obj;
			if (!(right.Id == Id))
				return false;

			return true;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static bool operator ==(PaymentFrequency left, PaymentFrequency right)
        {
            // A null on either side yields true only when both are null, so Equals is never
            // invoked on a null reference.
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return ReferenceEquals(left, right);
            }

            return left.Equals(right);
        }

        public static bool operator !=(PaymentFrequency left, PaymentFrequency right)
        {
            return !(left == right);
        }
    }
}
