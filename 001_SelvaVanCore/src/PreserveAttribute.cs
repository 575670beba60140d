/*
 * Marks code for the Xamarin linker, which matches this attribute by name; AllMembers keeps every
 * member of a marked type, and Conditional keeps it only when its type is kept.
 */
using System;

namespace SelvaVan.Core
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
