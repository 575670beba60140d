/*
 * Carries the outcome of a fingerprint attempt: a success holding its string value, or one of the
 * other statuses with no value.
 */
using Conditions;

namespace SelvaVan.Core.Services
{
    public class FingerprintResult
    {
        public enum FingerprintStatus
        {
            Success,
            Fallback,
            Cancelled,
            Failed
        }

        public readonly FingerprintStatus Status;
        public readonly string Value;

        public FingerprintResult(string value)
        {
            Status = FingerprintStatus.Success;
            Value = value;
        }

        public FingerprintResult(FingerprintStatus status)
        {
            // Success is kept for the string constructor, so this one rejects it, and Value stays
            // null here.
            Condition.Requires(status).IsNotEqualTo(FingerprintStatus.Success, "status");

            Status = status;
        }
    }
}
