/*
 * Wraps a geolocation reading in a messenger message so subscribers get the location together with
 * the object that published it.
 */
using MvvmCross.Plugins.Location;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Services.Location
{
    public sealed class LocationMessage : MvxMessage
    {
        public readonly MvxGeoLocation Location;

        public LocationMessage(object sender, MvxGeoLocation location)
            : base(sender)
        {
            Location = location;
        }
    }
}
