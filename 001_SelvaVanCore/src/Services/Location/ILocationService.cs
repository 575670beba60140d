/*
 * Declares start and stop control plus a distance measure between two MvxCoordinates.
 */
using MvvmCross.Plugins.Location;

namespace SelvaVan.Core.Services.Location
{
	public interface ILocationService
	{
		void Start();
		void Stop();
		double DistanceBetween(MvxCoordinates pointA, MvxCoordinates pointB);
	}
}
