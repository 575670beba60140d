/*
 * Holds at most one pending fingerprint task source, so a callback can complete the task an
 * awaiting caller registered. Registering over an existing source logs a warning and replaces it.
 * Unregistering always clears the slot and logs when the given source is not the current one. The
 * extension Unregister clears whatever is currently registered.
 */
using System.Threading.Tasks;

namespace SelvaVan.Droid.Services
{
	public static class FingerprintResultProviderExtensions
	{
		public static void Unregister(this IFingerprintResultProvider provider)
		{
			provider.Unregister(provider.Instance);
		}
	}

	public class FingerprintResultProvider : IFingerprintResultProvider
	{
		private TaskCompletionSource<FingerprintCipherResult> _registeredSource;

		public TaskCompletionSource<FingerprintCipherResult> Instance
		{
			get { return _registeredSource; }
		}

		public void Register(TaskCompletionSource<FingerprintCipherResult> source)
		{
			if (_registeredSource != null)
			{
				Android.Util.Log.Warn(nameof(FingerprintResultProvider), "Task instance already registered. Overwriting.");
			}
			_registeredSource = source;
		}

		public void Unregister(TaskCompletionSource<FingerprintCipherResult> source)
		{
			if (_registeredSource != source)
			{
				Android.Util.Log.Warn(nameof(FingerprintResultProvider), "Unregistered incorrect source.");
			}
			_registeredSource = null;
		}
	}
}
