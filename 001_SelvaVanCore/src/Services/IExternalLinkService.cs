/*
 * Hands actions to the platform: dialing, maps for a LocationInfo, settings screens, email with a
 * subject, and app rating; calls, email and rating are async.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.ATMLocator;
using MvvmCross.Platform;

namespace SelvaVan.Core.Services
{
    public interface IExternalLinkService
    {
        Task CallPhoneNumber(string phoneNumber);

        void OpenInMaps(LocationInfo location);

        void OpenNetworkSettings();

        void OpenSettings();

        Task OpenEmail(string destination, string subject);

        Task RateApp();
    }
}
