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

        /// <summary>
        /// True while the given session holds an access level that lets the member in.
        /// </summary>
        System.Threading.Tasks.Task<Models.API.BooleanResponse> Validate(ISessionRepository session, System.Threading.CancellationToken token);
    }
}
