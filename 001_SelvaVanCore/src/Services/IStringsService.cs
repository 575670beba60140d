/*
 * Looks up a localized string by key and formats it with optional args.
 */
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface IStringsService
    {
        string LocalizedString(string key, params object[] args);
    }
}
