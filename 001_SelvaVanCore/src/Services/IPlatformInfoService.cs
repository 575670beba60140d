/*
 * Read-only device and build facts: user agent, platform, source, fingerprint name, store, tablet
 * flag, app version and remote deposit version.
 */
namespace SelvaVan.Core.Services
{
    public interface IPlatformInfoService
    {
        string UserAgent { get;}
        string Platform { get; }
        string Source { get; }
        string FingerprintTechnologyName { get; }
        string StoreName { get; }
        bool IsTablet { get; }
        string Version { get; }
        string RemoteDepositVersion { get; }
    }
}
