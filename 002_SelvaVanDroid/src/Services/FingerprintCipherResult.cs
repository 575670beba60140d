/*
 * Result of a fingerprint cipher request: either a Cipher with Success status, or a non-success
 * status with no cipher.
 */
using Javax.Crypto;
using SelvaVan.Core.Services;
using Conditions;

namespace SelvaVan.Droid.Services
{
    public class FingerprintCipherResult
    {
        public readonly FingerprintResult.FingerprintStatus Status;
        public readonly Cipher Value;

        /// <summary>
        /// The success constructor always sets Status to Success.
        /// </summary>
        public FingerprintCipherResult(Cipher value)
        {
            Status = FingerprintResult.FingerprintStatus.Success;
            Value = value;
        }

        public FingerprintCipherResult(FingerprintResult.FingerprintStatus status)
        {
            // The Conditions check throws an argument exception if Success is passed here, so
            // Value is null only when the status is not Success.
            Condition.Requires(status)
                .IsNotEqualTo(
                    FingerprintResult.FingerprintStatus.Success,
                    "If status is .Success, use FingerprintCipherResult(Cipher value)");

            Status = status;
        }
    }
}
