using System;

namespace SelvaVan.Droid.Services
{
    public interface IScreenListener
    {
        /// <summary>
        /// event that will fire whenever the screen turns on / off
        /// </summary>
        event Action<ScreenStateChangedEventArgs> ScreenStateChanged;

        /// <summary>
        /// denotes if screen is on or not
        /// </summary>
        bool ScreenOn { get; }
    }
}
