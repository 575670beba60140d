/*
 * Shows a session-timeout screen with a localized title and header, then closes itself after a
 * fixed delay. The public static OnScreen flag is shared across instances: it becomes 1 on
 * initialize or appearance and 0 when the view disappears.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core
{
    public class SessionTimedOutViewModel : BaseViewModel
    {
        private new static readonly int _timeout = 3000;

        public SessionTimedOutViewModel() {
            Title = StringServices.LocalizedString("SessionTimedOutAppBarTitle");
        }

        public new string Subtitle => StringServices.LocalizedString("SessionTimedOutHeader");

        public static int OnScreen;

        public override async Task Initialize()
        {
            await base.Initialize();
            // Sets the flag only while it is still 0.
            Interlocked.CompareExchange(ref OnScreen, 1, 0);
            try
            {
                // Waits 3000 ms; any failure during the wait or the close is swallowed.
                await Task.Delay(_timeout);
                await _navigationService.Close(this);
            }
            catch (Exception)
            {
            }
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            OnScreen = 1;
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            OnScreen = 0;
        }
    }
}
