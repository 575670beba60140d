namespace SelvaVan.Core.Services
{
	using MvvmCross.Platform;
	
    public static class StringServices
    {
        // Instead of having the service be static, only have this reference be that way
        private static IStringsService _stringService;

        /// <summary>
        /// Resolves the service lazily on first use; if it cannot be resolved yet the reference
        /// stays null and the lookup call throws.
        /// </summary>
        public static string LocalizedString(string key, params object[] args)
        {
            if (_stringService == null && Mvx.CanResolve<IStringsService>())
            {
                _stringService = Mvx.Resolve<IStringsService>();
            }

            return _stringService.LocalizedString(key, args);
        }

        /// <summary>
        /// Secure-storage keys: the flag that the settings security question was answered, and the
        /// action it was asked for.
        /// </summary>
        public const string SecurityQuestionCacheKey = "SecurityQuestionCacheKey";
        public const string ChallengeOriginationActionKey = "ChallengeOriginationActionKey";

        // Texts of the add-payee review screen, each looked up under its own name as the key.
        public static string YourInformation => LocalizedString(nameof(YourInformation));
        public static string PleaseReview => LocalizedString(nameof(PleaseReview));
        public static string SaveChanges => LocalizedString(nameof(SaveChanges));
        public static string PayeeAdded => LocalizedString(nameof(PayeeAdded));
        public static string NameOfFinancialInstitution => LocalizedString(nameof(NameOfFinancialInstitution));
        public static string NameOnAccount => LocalizedString(nameof(NameOnAccount));
        public static string AccountNo => LocalizedString(nameof(AccountNo));
        public static string PhoneNumber => LocalizedString(nameof(PhoneNumber));
        public static string Nickname => LocalizedString(nameof(Nickname));
        public static string PayeeAddress => LocalizedString(nameof(PayeeAddress));
    }
}
