/*
 * Message thread store: RetrieveThreads loads ThreadViewModel items for the given initials into an
 * ObservableCollection, and Threads exposes them for binding. Deleting is split into a request, a
 * perform and an undo step.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;

namespace SelvaVan.Core.Services
{
    public interface ISecureMessagesRepository
    {
        int LastMessageCount { get; set; }

        Task<ObservableCollection<ThreadViewModel>> RetrieveThreads(string initials);

        ObservableCollection<ThreadViewModel> Threads { get; }

        void MarkMessagesAsRead(ThreadViewModel vm);

        /// <summary>
        /// RequestDeleteThread is synchronous, while PerformThreadDeletion is the async step, and
        /// UndoDeleteThread takes no thread argument.
        /// </summary>
        void RequestDeleteThread(ThreadViewModel vm);

        Task PerformThreadDeletion();

        void UndoDeleteThread();

        void InvalidateCache();
    }
}
