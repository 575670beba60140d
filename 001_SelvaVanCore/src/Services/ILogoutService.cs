using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.Services
{
    /// <summary>
    /// Logout tears down the backend state. ClearAndPrepareForLogin only resets the app for
    /// sign-in. Timeout does both and then raises TimeoutComplete.
    /// </summary>
    public interface ILogoutService
    {
        /// <summary>
        /// Performs backend state tear-down immediately
        /// </summary>
        Task Logout();

        /// <summary>
        /// Performs requisite actions to bring the application back to the
        /// authentication flow.
        /// </summary>
        void ClearAndPrepareForLogin();

        /// <summary>
        /// Performs State tear-down and sends user back to login.
        /// </summary>
        Task Timeout();

        /// <summary>
        /// TimeoutComplete is raised after Timeout finishes its tear-down.
        /// </summary>
        event Action TimeoutComplete;

        /// <summary>
        /// Signs off of the application. Forces an FIRST-TIME user experience
        /// upon returning to the login screen.
        /// </summary>
        Task SignOff();

        /// <summary>
        /// Forces a hard reset of all backend models
        /// </summary>
        void ClearAll();
    }
}
