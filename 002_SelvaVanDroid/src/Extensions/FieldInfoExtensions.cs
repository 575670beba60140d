/*
 * Reads a static field by passing a null target; the generic form throws InvalidCastException if
 * the value is not TValue.
 */
using System.Reflection;

namespace SelvaVan.Droid.Extensions
{
    public static class FieldInfoExtensions
    {
        public static object GetStaticValue(this FieldInfo info) 
            => info.GetValue(null);

        public static TValue GetStaticValue<TValue>(this FieldInfo info) => 
            (TValue)info.GetValue(null);
    }
}
