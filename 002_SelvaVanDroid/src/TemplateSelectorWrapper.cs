/*
 * Holds two abstract wrappers for MvvmCross RecyclerView template selectors. Each keeps an inner
 * selector and forwards both the layout-id lookup and the view-type lookup to it, so a subclass
 * overrides only the lookup it needs to change. The generic form derives from
 * MvxTemplateSelector<TItem> and forwards through its typed SelectItemViewType override.
 */
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

namespace SelvaVan.Droid
{
	public abstract class TemplateSelectorWrapper : IMvxTemplateSelector
	{
		private IMvxTemplateSelector _baseSelector;

		protected TemplateSelectorWrapper(IMvxTemplateSelector baseSelector)
		{
			_baseSelector = baseSelector;
		}

		public virtual int GetItemLayoutId(int fromViewType)
		{
			return _baseSelector.GetItemLayoutId(fromViewType);
		}

		public virtual int GetItemViewType(object forItemObject)
		{
			return _baseSelector.GetItemViewType(forItemObject);
		}
	}

	public abstract class TemplateSelectorWrapper<TItem> : MvxTemplateSelector<TItem> where TItem : class
	{
		private MvxTemplateSelector<TItem> _baseSelector;

		protected TemplateSelectorWrapper(MvxTemplateSelector<TItem> baseSelector)
		{
			_baseSelector = baseSelector;
		}

		public override int GetItemLayoutId(int fromViewType)
		{
			return _baseSelector.GetItemLayoutId(fromViewType);
		}

		protected override int SelectItemViewType(TItem forItemObject)
		{
			// The typed item goes to the inner selector's untyped GetItemViewType.
			return _baseSelector.GetItemViewType(forItemObject);
		}
	}
}
