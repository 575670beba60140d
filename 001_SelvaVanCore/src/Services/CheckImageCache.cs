/*
 * Holds check images in memory, keyed by id and check side. The constructor registers the instance
 * with the invalidate service, and Invalidate empties the whole cache.
 */
using System.Collections.Generic;

using SelvaVan.Core.ViewModels.Dashboard.Deposit;

namespace SelvaVan.Core.Services {
    public class CheckImageCache : ICheckImageCache, IInvalidatable {

        readonly IDictionary<string, string> images = new Dictionary<string, string>();

        public CheckImageCache(IInvalidateCacheService service) {
            service.Register(this);
        }

        public string GetImage(string id, CheckSide side) {
            string result;

            // The key is "id|side". For example, id "42" with CheckSide.Front gives "42|Front". A
            // missing key and a null entry both come back as an empty string.
            images.TryGetValue(string.Format("{0}|{1}", id, side), out result);

            return result ?? string.Empty;
        }

        public void Register(string id, string frontImage, string backImage) {
            // Registering the same id again overwrites both images.
            images[string.Format("{0}|{1}", id, CheckSide.Front)] = frontImage;
            images[string.Format("{0}|{1}", id, CheckSide.Back)] = backImage;
        }

        public void Unregister(string id) {
            // The entries are set to null rather than removed, and GetImage reports them as empty.
            images[string.Format("{0}|{1}", id, CheckSide.Front)] = null;
            images[string.Format("{0}|{1}", id, CheckSide.Back)] = null;
        }

        public void Invalidate() {
            images.Clear();
        }

    }
}
