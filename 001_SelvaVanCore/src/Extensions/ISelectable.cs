namespace SelvaVan.Core.Extensions
{
    /// <summary>
    /// An item whose selection is tracked.
    /// </summary>
    public interface ISelectable
    {
        /// <summary>
        /// Used for tracking selected events
        /// </summary>
        bool Selected { get; set; }
    }
}
