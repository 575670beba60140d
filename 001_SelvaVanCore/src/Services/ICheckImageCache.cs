/*
 * Check image contract: Register takes a front and back image for an id, GetImage picks one side
 * by CheckSide, and Unregister removes that id.
 */
using SelvaVan.Core.ViewModels.Dashboard.Deposit;

namespace SelvaVan.Core.Services
{
    public interface ICheckImageCache
    {
        string GetImage(string id, CheckSide side);

        void Register(string id, string frontImage, string backImage);

        void Unregister(string id);
    }
}
