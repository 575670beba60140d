/*
 * Tracks foreground and background transitions, raising BackgroundStateChanged; TimeoutLength can
 * be set but not read.
 */
using System;

namespace SelvaVan.Core.Services
{
    public interface IBackgroundService
    {
        event Action BackgroundStateChanged;

        void EnteredForeground();

        void EnteredBackground();

        bool IsBackgrounded();

        double TimeoutLength { set; }
    }
}
