/*
 * Holds two string keys with a shared reverse-domain prefix, for the last polled version and the
 * update prompt.
 */
namespace SelvaVan.Core.Constants
{
    public static class AppUpdateConfigKeys
    {
        public const string LastPolledVersion = "com.aldevo.banking.mobile.LastPolledVersion";
        public const string PromptForUpdate = "com.aldevo.banking.mobile.PromptForUpdate";
    }
}
