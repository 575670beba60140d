/*
 * Lets a .NET object pass through APIs that accept only Java.Lang.Object by wrapping it in a
 * JavaHolder and unwrapping it later. Null maps to null, and back to default. Only holders made by
 * ToJavaObject can be unwrapped; any other Java object throws. The final cast throws if the stored
 * instance is not TObject.
 */
using System;

using Android.Runtime;
using Java.Lang;
using Object = Java.Lang.Object;

namespace SelvaVan.Droid.Extensions
{
    internal class JavaHolder : Object
    {
        public readonly object Instance;

        public JavaHolder(object instance)
        {
            Instance = instance;
        }
    }

    public static class ObjectExtensions
    {
        public static TObject ToNetObject<TObject>(this Object value)
        {
            if (value == null)
                return default(TObject);

            if (!(value is JavaHolder))
                throw new InvalidOperationException(
                    "Unable to convert to .NET object. Only Java.Lang.Object created with .ToJavaObject() can be converted.");

            return (TObject)((JavaHolder)value).Instance;
        }

        public static Object ToJavaObject<TObject>(this TObject value)
        {
            if (value == null)
                return null;

            return new JavaHolder(value);
        }
    }
}
