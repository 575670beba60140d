/*
 * Computes the great-circle distance between two coordinates with the spherical law of cosines.
 */
using SelvaVan.Core.Services.Location;
using Java.Lang;
using MvvmCross.Plugins.Location;

namespace SelvaVan.Droid.Services
{
	public class PlatformLocationsHelperService : LocationService.IPlatformLocationsHelperService
	{
		public double DistanceBetween(MvxCoordinates pointA, MvxCoordinates pointB)
		{
			var theta = pointA.Longitude - pointB.Longitude;
			var distance = Math.Sin(DegToRad(pointA.Latitude)) * Math.Sin(DegToRad(pointB.Latitude)) +
				Math.Cos(DegToRad(pointA.Latitude)) * Math.Cos(DegToRad(pointB.Latitude)) * Math.Cos(DegToRad(theta));
			// Rounding can push the cosine sum slightly outside [-1, 1], where Acos returns NaN,
			// so it is clamped first.
			distance = Math.Acos(System.Math.Max(-1.0, System.Math.Min(1.0, distance)));
			distance = RadToDeg(distance);
			// The angle in degrees becomes arc minutes and is then scaled by 1151.5; two points
			// one degree apart on a meridian give 60 × 1151.5 = 69090.
			distance = distance * 60 * 1151.5;
			return distance;
		}

		private double DegToRad(double deg)
		{
			return (deg * System.Math.PI / 180.0);
		}

		private double RadToDeg(double rad)
		{
			return rad * 180.0 / System.Math.PI;
		}
	}
}
