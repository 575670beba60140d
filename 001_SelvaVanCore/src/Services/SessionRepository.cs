/*
 * Keeps per-session state: a deposit disclosure flag, allowed and not-allowed character strings,
 * and the current access level. InvalidateCache, the base repository's reset hook, returns every
 * field to its default and sets access to NoAccess. Validate judges the session that is passed in,
 * which need not be this instance.
 */
namespace SelvaVan.Core.Services
{
    public class SessionRepository : BaseRepository, ISessionRepository
    {
        private bool _acceptedDepositDisclosure;
        private string _notAllowedCharacters;
        private string _allowedCharacters;
        private readonly object accessLevelLock = new object();
        /// <summary>
        /// Marked volatile, and also read and written under accessLevelLock through
        /// CurrentAccessLevel.
        /// </summary>
        private volatile AccessLevel _currentAccessLevel;

        public SessionRepository(IInvalidateCacheService invalidateService)
            : base(invalidateService)
        {
        }

        public bool AcceptedDepositDisclosure
        {
            get { return _acceptedDepositDisclosure; }
            set { _acceptedDepositDisclosure = value; }
        }

        public string NotAllowedCharacters
        {
            get { return _notAllowedCharacters; }
            set { _notAllowedCharacters = value; }
        }

        public string AllowedCharacters
        {
            get { return _allowedCharacters; }
            set { _allowedCharacters = value; }
        }

        public AccessLevel CurrentAccessLevel
        {
            get { lock (accessLevelLock) { return _currentAccessLevel; } }
            set { lock (accessLevelLock) { _currentAccessLevel = value; } }
        }

        public System.Threading.Tasks.Task<Models.API.BooleanResponse> Validate(ISessionRepository session, System.Threading.CancellationToken token)
        {
            var level = session.CurrentAccessLevel;
            // Info is false only for NoAccess or None and true for any other level. IsValid is
            // always true, and the task is returned already completed.
            return System.Threading.Tasks.Task.FromResult(new Models.API.BooleanResponse { Info = level != AccessLevel.NoAccess && level != AccessLevel.None, IsValid = true });
        }


        public override void InvalidateCache()
        {
            NotAllowedCharacters = string.Empty;
            AllowedCharacters = string.Empty;
            AcceptedDepositDisclosure = false;
            CurrentAccessLevel = AccessLevel.NoAccess;
        }
    }
}
