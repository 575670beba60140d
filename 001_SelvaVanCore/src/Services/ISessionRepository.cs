namespace SelvaVan.Core.Services
{
    /// <summary>
    /// Holds per-session state. InvalidateCache resets it.
    /// </summary>
    public interface ISessionRepository
    {
        AccessLevel CurrentAccessLevel { get; set; }

        bool AcceptedDepositDisclosure { get; set; }

        void InvalidateCache();

        /// <summary>
        /// The character sets are set from configuration and kept here for the session.
        /// </summary>
        string NotAllowedCharacters { get; set; }

        string AllowedCharacters { get; set; }
    }
}
