/*
 * Base for repositories that cache one API request as a task: each registers itself with the
 * invalidate service on construction, so the cached task can be dropped through Invalidate.
 */
using SelvaVan.Core.Models.API;
using System.Threading.Tasks;
namespace SelvaVan.Core.Services
{
    public abstract class BaseRepository : IInvalidatable
    {
        public abstract void InvalidateCache();

        public BaseRepository(IInvalidateCacheService service)
        {
            service.Register(this);
        }

        public void Invalidate()
        {
            InvalidateCache();
        }

        /// <summary>
        /// Reloads when forced, when nothing is cached, when the task failed or was cancelled, or
        /// when it finished with an invalid response; a task still running is kept.
        /// </summary>
        protected virtual bool ShouldReload<TResponse>(bool forceReload, Task<TResponse> task) where TResponse : BaseAPIResponse
        {
            if (forceReload) return true;

            if (task == null) return true;
            else if (task.IsFaulted || task.IsCanceled) return true;
            else if (task.IsCompleted) if (task.Result.IsValid == false) return true;

            return false;
        }
    }

    public abstract class BaseRepository<TResponse> : BaseRepository where TResponse : BaseAPIResponse
    {
        protected Task<TResponse> _task;

        public BaseRepository(IInvalidateCacheService service) : base(service)
        {

        }

        protected virtual bool ShouldReload(bool forceReload)
        {
            return ShouldReload(forceReload, _task);
        }

        public override void InvalidateCache()
        {
            _task = null;
        }
    }
}
