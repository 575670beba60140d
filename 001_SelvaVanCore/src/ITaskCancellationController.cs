/*
 * Pairs a CancellationToken with a Cancel method on one interface.
 */
using System.Threading;

namespace SelvaVan.Core
{
    public interface ITaskCancellationController
    {
        //Properties
        CancellationToken Token { get; }

        //Methods
        void Cancel();
    }
}
