/*
 * Exposes the current location permission and an asynchronous call that requests it.
 */
using System.Threading.Tasks;
using MvvmCross.Plugins.Location;

namespace SelvaVan.Core.Services.Location
{
	public interface ILocationPermissionService
	{
		MvxLocationPermission LocationPermission { get; }

		Task<MvxLocationPermission> RequestPermissionAsync();
	}
}
