/*
 * Posts actions to one static Handler, which binds to the looper of the thread that first touches
 * this class.
 */
using System;
using Android.OS;

namespace SelvaVan.Droid.Utilities
{
    public static class TimeMachine
    {
        static Handler handler = new Handler();
		
        public static void Immediate(Action action)
		{
		    handler.PostAtFrontOfQueue(action);
		}

        public static void Post(Action action)
		{
		    handler.Post(action);
		}

		public static void Future(Action action, long delay)
		{
			// The delay is in milliseconds.
			handler.PostDelayed(action, delay);
		}

		public static void Recall(Action action) 
		{
			// Removes pending posts of the same delegate that was queued earlier.
			handler.RemoveCallbacks(action);
		}
    }
}
