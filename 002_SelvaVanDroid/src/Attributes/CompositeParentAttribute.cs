/*
 * Attribute that records a parent type, given at construction, in a public field.
 */
using System;
using Android.App;

namespace SelvaVan.Droid.Attributes
{
    public class CompositeParentAttribute : Attribute
    {
        public Type ParentType;

        public CompositeParentAttribute(Type parentType)
        {
            ParentType = parentType;
        }
    }
}
