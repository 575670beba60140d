/*
 * Defines the process-wide Android application object. It re-raises the system's memory-trim
 * callbacks as a .NET event that carries the trim level, and other code reaches the instance
 * through Get(context) to subscribe.
 */
using System;
using Android.App;
using Android.Runtime;
using Android.Content;

namespace SelvaVan.Droid
{
    [global::Android.App.Application(Debuggable=false)]
    public class AldevoApplication : Application
    {
        /// <summary>
        /// Xamarin's runtime uses the (IntPtr, JniHandleOwnership) constructor to wrap the
        /// Java-side application instance.
        /// </summary>
        public AldevoApplication(IntPtr handle, JniHandleOwnership ownerShip) : base(handle, ownerShip)
        {
        }

        /// <summary>
        /// This returns null if the context's application is not a AldevoApplication.
        /// </summary>
        public static AldevoApplication Get(Context context)
        {
            return context.ApplicationContext as AldevoApplication;
        }

        public event Action<TrimMemoryEventArgs> TrimMemory;

        public override void OnTrimMemory(TrimMemory level)
        {
            // With no subscribers, the null-conditional call skips the invoke, and the event args
            // are never allocated.
            TrimMemory?.Invoke(new TrimMemoryEventArgs(level));
        }
    }

    public class TrimMemoryEventArgs : EventArgs
    {
        public TrimMemory Level { get; private set; }

        public TrimMemoryEventArgs(TrimMemory level)
        {
            Level = level;
        }
    }
}
