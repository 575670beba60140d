using System;

namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// Service that passively provides a given type
    /// </summary>
    public interface ITypedProvider
    {
        /// <summary>
        /// The caller names the type to build in toProvide, and the result comes back as T.
        /// </summary>
        T Provide<T>(Type toProvide);
    }

    /// <summary>
    /// A typed service that passively provides a given type
    /// </summary>
    public interface ITypedProvider<TParentType>
    {
        /// <summary>
        /// Builds the requested type and returns it as TParentType.
        /// </summary>
        TParentType Provide(Type toProvide);
    }
}
