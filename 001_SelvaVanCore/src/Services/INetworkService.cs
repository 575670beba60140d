/*
 * Exposes current network availability and raises NetworkAvailabilityChange with event args when
 * it changes.
 */
using System;

namespace SelvaVan.Core.Services
{
    public interface INetworkService
    {
        bool IsNetworkAvailable { get; }

        event Action<NetworkAvailabilityChangedEventArgs> NetworkAvailabilityChange;
    }
}
