/*
 * Holds at most one pending permission-result task source, which a requester registers before
 * asking for a permission so the result callback can complete it. Registering over an existing
 * source logs a warning and replaces it. Unregistering always clears the slot and logs when given
 * a source other than the current one.
 */
using Android.Content.PM;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Droid.Support.V7.AppCompat;
using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
	public class RequestPermissionProvider : IRequestPermissionProvider
	{
		private TaskCompletionSource<Android.Content.PM.Permission> _registeredSource;

		public TaskCompletionSource<Android.Content.PM.Permission> Instance
		{
			get { return _registeredSource; }
		}

		public void Register(TaskCompletionSource<Android.Content.PM.Permission> source)
		{
			if (_registeredSource != null)
			{
				Android.Util.Log.Warn(nameof(RequestPermissionProvider), "Task instance already registered. Overwriting.");
			}
			_registeredSource = source;
		}

		public void Unregister(TaskCompletionSource<Android.Content.PM.Permission> source)
		{
			if (_registeredSource != source)
			{
				Android.Util.Log.Warn(nameof(RequestPermissionProvider), "Unregistered incorrect source.");
			}
			_registeredSource = null;
		}
	}
}
