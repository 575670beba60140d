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
    }
}
