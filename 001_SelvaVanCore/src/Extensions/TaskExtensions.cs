/*
 * Starts a task only if it was never scheduled; running or finished tasks are left alone.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.Extensions
{
	public static class TaskExtensions
    {
		public static void RunConcurrent(this Task task)
		{
			if (task.Status == TaskStatus.Created)
				task.Start();
		}
	}
}
