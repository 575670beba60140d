/*
 * Holds a view-model request and its bundle per type until the fragment for that type is ready to
 * consume them. Both reads are one-shot: after a read the stored entry is set to null, so a second
 * read gets null or false. Provide clears only the request and leaves the bundle stored.
 */
using Android.OS;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;

namespace SelvaVan.Droid.Services
{
	public class DeferredFragmentRequestProvider : IDeferredFragmentRequestProvider
	{
		private IDictionary<Type, MvxViewModelRequest> _deferredRequests = new Dictionary<Type, MvxViewModelRequest>();
		private IDictionary<Type, Bundle> _deferredBundles = new Dictionary<Type, Bundle>();

		public void Defer(Type type, MvxViewModelRequest request, Bundle bundle)
		{
			_deferredRequests[type] = request;
			_deferredBundles[type] = bundle;
		}

		public MvxViewModelRequest Provide(Type toProvide)
		{
			if (_deferredRequests.TryGetValue(toProvide, out var request))
			{
				_deferredRequests[toProvide] = null;
				return request;
			}
			return null;
		}

		public bool TryGetDeferredRequest(Type type, out MvxViewModelRequest request, out Bundle bundle)
		{
			_deferredRequests.TryGetValue(type, out request);
			_deferredBundles.TryGetValue(type, out bundle);

			// Whether we find it or not, clean it up
			_deferredRequests[type] = null;
			_deferredBundles[type] = null;

			// True only when both were stored; a request deferred with a null bundle is still
			// cleared and reported as not found.
			return request != null && bundle != null;
		}
	}
}
