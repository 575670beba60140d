/*
 * Callbacks for dismissing a message thread: a request that carries its view model, and an outcome
 * of dismissed or cancelled.
 */
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;

namespace SelvaVan.Droid.Fragments.MessageCenter
{
    public interface IOnItemDismissDelegate
    {
        void ItemDismissRequested(ThreadViewModel vm);
        void ItemDismissed();
        void ItemDismissCancelled();
    }
}
