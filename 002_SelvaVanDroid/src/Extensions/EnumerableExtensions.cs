/*
 * Filters a non-generic sequence down to the items of a given type. The null check sits outside
 * the iterator so that it throws at call time, not at first enumeration. Null items never pass the
 * type test.
 */
using System.Collections;
using System.Collections.Generic;

namespace SelvaVan.Droid.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<TResult> OfType<TResult>(this IEnumerable source)
        {
            if (source == null)
                throw new System.NullReferenceException("Source enumerable was null.");

            return OfTypeIterator<TResult>(source);
        }

        static IEnumerable<TResult> OfTypeIterator<TResult>(IEnumerable source)
        {
            foreach (object item in source)
            {
                if (item is TResult)
                    yield return (TResult)item;
            }
        }
    }
}
