/*
 * Holds a view model request and bundle keyed by type, and hands them back later through a
 * Try-style lookup.
 */
using System;

using Android.OS;

using MvvmCross.Core.ViewModels;

namespace SelvaVan.Droid.Services
{
    public interface IDeferredFragmentRequestProvider
    {
        void Defer(Type type, MvxViewModelRequest request, Bundle bundle);

        bool TryGetDeferredRequest(Type type, out MvxViewModelRequest request, out Bundle bundle);
    }
}
