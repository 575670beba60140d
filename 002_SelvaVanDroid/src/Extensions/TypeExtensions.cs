/*
 * Returns the type's attribute of the given kind, or null when none is applied, and throws if more
 * than one is applied.
 */
using System;
using System.Reflection;

namespace SelvaVan.Droid.Extensions
{
    public static class TypeExtensions
    {
        public static TAttribute GetAttribute<TAttribute>(this Type type)
            where TAttribute : Attribute
            => (TAttribute)Attribute.GetCustomAttribute(type, typeof(TAttribute));
    }
}
