namespace SelvaVan.Core.Services
{
    /// <summary>
    /// Looks a key (the English interface text) up through StringServices, so "OK".LocalizedString()
    /// reads the same as StringServices.LocalizedString("OK"). Translate and Localize are the same lookup.
    /// </summary>
    public static class StringServicesExtensions
    {
        public static string LocalizedString(this string key, params object[] args)
        {
            return StringServices.LocalizedString(key, args);
        }

        public static string Translate(this string key, params object[] args)
        {
            return StringServices.LocalizedString(key, args);
        }

        public static string Localize(this string key, params object[] args)
        {
            return StringServices.LocalizedString(key, args);
        }
    }
}
