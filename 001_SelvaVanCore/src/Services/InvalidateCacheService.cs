/*
 * Keeps registered invalidatables and calls Invalidate on each in registration order; nothing is
 * ever removed, and one registered twice is invalidated twice.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Services
{
    public class InvalidateCacheService : IInvalidateCacheService
    {
        private List<IInvalidatable> InvalidateList = new List<IInvalidatable>();

        public void Register(IInvalidatable invalidate)
        {
            InvalidateList.Add(invalidate);
        }

        public void Invalidate()
        {
            foreach (var item in InvalidateList)
            {
                item.Invalidate();
            }
        }
    }
}
