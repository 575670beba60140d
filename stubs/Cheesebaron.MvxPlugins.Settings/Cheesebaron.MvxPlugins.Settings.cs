using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Cheesebaron.MvxPlugins.Settings
{
}

namespace Cheesebaron.MvxPlugins.Settings.Interfaces
{
    public interface ISettings
    {
        T GetValue<T>(string key, T defaultValue = default(T), bool roaming = false);
        bool AddOrUpdateValue<T>(string key, T value = default(T), bool roaming = false);
        bool DeleteValue(string key, bool roaming = false);
        bool Contains(string key, bool roaming = false);
        bool ClearAllValues(bool roaming = false);
    }
}
