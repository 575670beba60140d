/*
 * Models the ATM locator reply: Response wraps a LocatorResponse as its Info and exposes its
 * location list and count. Each LocationInfo holds an outlet's address, coordinates, distance,
 * services and hours as strings.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.ATMLocator
{
    public class Response : BaseAPIResponse<LocatorResponse>
    {
        /// <summary>
        /// When Info is null, or Info has a null Locations, this yields an empty array rather than
        /// null, so callers can enumerate it without a check.
        /// </summary>
        public IList<LocationInfo> Locations => (this.Info ?? default(LocatorResponse))?.Locations ?? new LocationInfo[0];
        /// <summary>
        /// Returns 0 when Info is null; otherwise it returns the count sent in the reply, which is
        /// not counted from Locations.
        /// </summary>
        public int LocationCount => (this.Info ?? default(LocatorResponse)) == null ? 0 : (this.Info ?? default(LocatorResponse)).LocationCount;
    }

    public class LocatorResponse
    {
        public IList<LocationInfo> Locations;
        public int LocationCount;
    }

    public class LocationInfo
    {
        public string LocationType;
        public string Name;
        public string RetailOutlet;
        public string AddressLine;
        public string City;
        public string State;
        public string ZipCode;
        public string Country;
        public string Latitude;
        public string Longitude;
        public string Distance;
        public IList<string> Services;
        public IList<string> LobbyHours;
        public IList<string> DriveThruHours;
    }
}
