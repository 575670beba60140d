using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;
using SelvaVan.Core;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Login;
using Xunit;

namespace SelvaVan.Tests
{
    /// <summary>AppStart alone, with the platform's services recorded: what it wipes, marks and shows.</summary>
    public class AppStartTests
    {
        /// <summary>Records every call made through T and answers with defaults (a completed task for tasks).</summary>
        public class Recorder<T> : DispatchProxy
        {
            public readonly List<MethodInfo> Calls = new List<MethodInfo>();

            public static (T, Recorder<T>) Create()
            {
                var proxy = DispatchProxy.Create<T, Recorder<T>>();
                return (proxy, (Recorder<T>)(object)proxy);
            }

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Calls.Add(method);
                if (method.ReturnType == typeof(Task)) return Task.CompletedTask;
                if (method.ReturnType.IsGenericType && method.ReturnType.GetGenericTypeDefinition() == typeof(Task<>))
                    return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(method.ReturnType.GetGenericArguments())
                        .Invoke(null, new object[] { null });
                return method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        static (ISettings settings, Recorder<ISecureStorageService> storage, Recorder<IMvxNavigationService> navigation) Arrange()
        {
            MvxSimpleIoCContainer.Initialize();
            Cheesebaron.MvxPlugins.Settings.PluginLoader.Instance.EnsureLoaded();
            var (balloons, _) = Recorder<IBalloonService>.Create();
            var (storage, storageCalls) = Recorder<ISecureStorageService>.Create();
            var (navigation, navigationCalls) = Recorder<IMvxNavigationService>.Create();
            Mvx.RegisterSingleton(balloons);
            Mvx.RegisterSingleton(storage);
            Mvx.RegisterSingleton(navigation);
            return (Mvx.Resolve<ISettings>(), storageCalls, navigationCalls);
        }

        static Type Shown(Recorder<IMvxNavigationService> navigation) =>
            navigation.Calls.Single(c => c.Name == nameof(IMvxNavigationService.Navigate)).GetGenericArguments().Single();

        [Fact]
        public void FirstLaunchWipesSecureDataMarksTheLaunchAndShowsLogin()
        {
            var (settings, storage, navigation) = Arrange();

            new AppStart().Start();

            Assert.Contains(storage.Calls, c => c.Name == nameof(ISecureStorageService.ClearPINElevationToken));
            Assert.True(settings.GetValue<bool>(SettingsKeys.NotFirstLaunch));
            Assert.Equal(typeof(LoginViewModel), Shown(navigation));
        }

        [Theory]
        [InlineData(7, typeof(BalancePreviewViewModel))]
        [InlineData(8, typeof(LoginViewModel))]
        public void BalancePreviewIsShownOnlyWithinSevenDaysOfTheLastShutdown(int daysAgo, Type expected)
        {
            var (settings, storage, navigation) = Arrange();
            settings.AddOrUpdateValue(SettingsKeys.NotFirstLaunch, true);
            settings.AddOrUpdateValue(SettingsKeys.BalancePreviewEnabled, true);
            settings.AddOrUpdateValue(SettingsKeys.LastShutdown, DateTime.Today.AddDays(-daysAgo));

            new AppStart().Start();

            Assert.Empty(storage.Calls);
            Assert.Equal(expected, Shown(navigation));
        }
    }
}
