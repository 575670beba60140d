/*
 * Holds upper-case codes with no spaces or separators, naming check-scan conditions in mobile
 * deposit. They run from MICR location and recognition through image quality to the usability of
 * each field.
 */
namespace SelvaVan.Core.Constants
{
    public static class ScanDepositKeys
    {
        public const string MicrLocate = "MICRLOCATE";
        public const string Recognition = "RECOGNITION";
        public const string ImageValidation = "IMAGEVALIDATION";
        public const string OutOfMemory = "OUTOFMEMORY";
        public const string FoldedCorners = "FOLDEDCORNERS";
        public const string ExcessSkew = "EXCESSSKEW";
        public const string TooDark = "TOODARK";
        public const string TooLight = "TOOLIGHT";
        /// <summary>
        /// The size codes form two differently worded pairs, BelowMinsize/AboveMaxsize and
        /// UndersizedImage/OversizedImage. That makes four distinct texts, not two.
        /// </summary>
        public const string BelowMinsize = "BELOWMINSIZE";
        public const string AboveMaxsize = "ABOVEMAXSIZE";
        public const string UndersizedImage = "UNDERSIZEDIMAGE";
        public const string OversizedImage = "OVERSIZEDIMAGE";
        public const string SpotNoise = "SPOTNOISE";
        public const string CropError = "CROPERROR";
        public const string OutOfFocus = "OUTOFFOCUS";
        public const string OutOfScale = "OUTOFSCALE";
        /// <summary>
        /// The five usability codes all end in USABILITY and cover date, signature, payee, payor
        /// and MICR.
        /// </summary>
        public const string DateUsability = "DATEUSABILITY";
        public const string SignatureUsability = "SIGNATUREUSABILITY";
        public const string PayeeUsability = "PAYEEUSABILITY";
        public const string PayorUsability = "PAYORUSABILITY";
        public const string MicrUsability = "MICRUSABILITY";
        public const string UpsideDown = "UPSIDEDOWN";
    }
}
