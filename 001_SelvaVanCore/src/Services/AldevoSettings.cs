/*
 * Wraps another ISettings store and passes every call straight through, except ClearAllValues,
 * which writes a ManualReset flag of true after a successful clear so the store still records that
 * it was wiped.
 */
using Cheesebaron.MvxPlugins.Settings.Interfaces;
namespace SelvaVan.Core.Services
{
    public class AldevoSettings : ISettings
    {
        private ISettings _settings;
        /// <summary>
        /// Private so that instances come only from Wrap; a null store is rejected at construction.
        /// </summary>
        private AldevoSettings(ISettings settings)
        {
            if (settings == null) throw new System.NullReferenceException("Modified settings should not be null");

            _settings = settings;
        }

        public static AldevoSettings Wrap(ISettings settings)
        {
            return new AldevoSettings(settings);
        }

        public bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false)
        {
            return _settings.AddOrUpdateValue(key, value, roaming);
        }

        public bool ClearAllValues(bool roaming = false)
        {
            var result = _settings.ClearAllValues(roaming);

            // Written after the clear, so the flag survives it; roaming is false regardless of the
            // argument.
            if (result) this.AddOrUpdateValue<bool>("ManualReset", true, roaming: false);

            return result;
        }

        public bool Contains(string key, bool roaming = false)
        {
            return _settings.Contains(key, roaming);
        }

        public bool DeleteValue(string key, bool roaming = false)
        {
            return _settings.DeleteValue(key, roaming);
        }

        public T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false)
        {
            return _settings.GetValue<T>(key, defaultValue, roaming);
        }
    }
}
