/*
 * Exposes an event with no arguments, named for an activity resuming.
 */
using System;

namespace SelvaVan.Droid
{
    public interface IActivityResume
    {
        event Action ActivityResumed;
    }
}
