/*
 * Supplies the Android IBalloonService, whose EnsureBalloons call returns at once without doing
 * any work.
 */
using System;
using Android.App;
using Java.Lang;
using Exception = System.Exception;
using SelvaVan.Core.Services;

namespace SelvaVan.Droid.Services
{
    public class BalloonService : IBalloonService
    {
        public void EnsureBalloons()
        {
        }
    }
}
