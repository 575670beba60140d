using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace SelvaVan.Tests
{
    /// <summary>Holds <see cref="Recorder{T}"/>, which tests use to stand in for a service. (AppStart's own checks are in StartTests, through the app's start.)</summary>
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
    }
}
