/*
 * Returns the weak reference's target, or null when no target is alive.
 */
using System;

namespace SelvaVan.Core.Extensions
{
	public static class WeakReferenceExtensions
	{
		public static T Get<T>(this WeakReference<T> self) where T : class 
		{
			T val;
			self.TryGetTarget(out val);
			return val;
		}
	}
}
