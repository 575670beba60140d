/*
 * Picks a row layout for the new-card review list. The card-image row gets its own layout, and
 * every other row type falls back to the replace-card selector's choice.
 */
using Android.Views;
using MvvmCross.Binding.BindingContext;
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.ReplaceCard;
using SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard;

namespace SelvaVan.Droid.UI.Fragments.Dashboard.More.CardManagement.NewCard
{
	public class ReviewNewCardTemplateSelector : ReviewReplaceCardTemplateSelector
	{
		protected override int SelectItemViewType(RowViewModel forItemObject)
		{
			// The type test happens before the base call, so this layout wins even if the base
			// also knows the row type.
			if (forItemObject is NewCardImageRowViewModel)
			{
				return Resource.Layout.row_card_check_accounts_image;
			}

			return base.SelectItemViewType(forItemObject);
		}
	}
}
