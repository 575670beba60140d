/*
 * Converts text to a TEnum member, matching case; unknown names throw.
 */
using System;

namespace SelvaVan.Core.Utilities
{
    public static class Enums
    {
        public static TEnum Parse<TEnum>(string value) => (TEnum)Enum.Parse(typeof(TEnum), value);
    }
}
