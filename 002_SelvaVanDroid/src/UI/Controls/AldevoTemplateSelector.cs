using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace SelvaVan.Droid
{
    /// <summary>
    /// The view type itself is the layout resource id, so subclasses must return layout ids from
    /// GetItemViewType.
    /// </summary>
    public abstract class AldevoTemplateSelector : MvxTemplateSelector<object>
    {
        public override int GetItemLayoutId(int fromViewType)
        {
            return fromViewType;
        }
    }

    /// <summary>
    /// Custom handling of disabled views by from view type
    /// </summary>
    /// <typeparam name="TItem">The 1st type parameter.</typeparam>
    public abstract class AldevoTemplateSelector<TItem> : MvxTemplateSelector<TItem> where TItem : class
    {
        /// <summary>
        /// Gets the layout identifier to use for an item/data context.
        /// Override needed to return a result when IL's trimmed out 
        /// The method <see cref="GetItemLayoutId(int)"/> to the derived stub methods.
        /// See also http://developer.xamarin.com/guides/cross-platform/advanced/ilink_treeshake_mscorlib/
        /// </summary> 
        /// <returns>The item layout identifier.</returns>
        /// <param name="fromViewType">From view type.</param>
        public override int GetItemLayoutId(int fromViewType)
        {
            // The view type is returned unchanged as the layout id, as in the non-generic selector
            // above.
            return fromViewType;
        }
    }
}
