/*
 * Hands out a cancellation token. Cancel signals every holder of the current token, then replaces
 * the source so later Token reads start uncancelled.
 */
using System.Threading;

using MvvmCross.Platform;

namespace SelvaVan.Core
{
	public class TaskCancellationController : ITaskCancellationController
	{
		CancellationTokenSource tokenSource;
		public TaskCancellationController()
		{
			this.tokenSource = new CancellationTokenSource();
		}

		public CancellationToken Token => this.tokenSource.Token;

		public void Cancel()
		{
			this.tokenSource.Cancel();
			this.tokenSource = new CancellationTokenSource();
		}
	}
}
