namespace SelvaVan.Droid.Services
{
    /// <summary>
    /// An object that registers and unregisters objects in some sort of collection
    /// </summary>
    public interface IRegistrable
    {
        /// <summary>
        /// Calls should come in pairs, so every Register has a later Unregister.
        /// </summary>
        void Register(object obj);

        void Unregister(object obj);
    }

    /// <summary>
    /// A typed object that registers and unregisters objects in some sort of collection
    /// </summary>
    public interface IRegistrable<TItem>
    {
        void Register(TItem item);

        void Unregister(TItem item);
    }
}
