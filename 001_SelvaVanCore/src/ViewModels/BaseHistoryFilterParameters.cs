/*
 * Wraps one BaseHistoryFilter in a readonly field so it can be passed as a parameter object.
 */
using SelvaVan.Core.Models;

namespace SelvaVan.Core.ViewModels
{
    public class BaseHistoryFilterParameters
    {
        public readonly BaseHistoryFilter Filter;

        public BaseHistoryFilterParameters(BaseHistoryFilter filter)
        {
            this.Filter = filter;
        }
    }

}
