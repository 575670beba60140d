using System;
using System.Threading.Tasks;


namespace SelvaVan.Core.Services
{
    /// <summary>
    /// TimeoutAction fires when the timer expires. RefreshingSessionAction fires around
    /// RefreshSession.
    /// </summary>
    public interface ITimeoutService
    {
        event Action TimeoutAction;
        event Action RefreshingSessionAction;

        /// <summary>
        /// Resets the timer.  Use cases include
        /// registering user interactions, app resumes
        /// </summary>
        void ResetTimer();

        /// <summary>
        /// Resets the timer, but accounts for the timer being stopped earlier due
        /// to the app being backgrounded.
        /// </summary>
        void ResetTimerAfterBackgrounded();

        /// <summary>
        /// Stops the timer.  Use cases include app suspending, performing
        /// actions that can potentially trigger a logout.
        /// </summary>
        void StopTimer ();
        
        /// <summary>
        /// This resets the maximum timeout, which is separate from the ResetTimer idle reset.
        /// </summary>
        void ResetMaxTimeout ();

        bool Running { get; }

        Task RefreshSession();
    }
}
