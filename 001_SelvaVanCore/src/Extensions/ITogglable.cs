namespace SelvaVan.Core.Extensions
{
    /// <summary>
    /// An item whose toggle state is tracked.
    /// </summary>
    public interface ITogglable
    {
        /// <summary>
        /// Used for tracking toggled events
        /// </summary>
        bool Enabled { get; set; }
    }
}
