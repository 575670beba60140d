/*
 * Row layout selector for the settings list. Name/value rows, switch rows and the footer row each
 * get their own layout, checked in that order.
 */
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public class SettingsListTemplateSelector : AldevoTemplateSelector<MvxNotifyPropertyChanged>
    {
        private int NameValueLayout => Resource.Layout.row_name_value;
        private int SwitchLayout => Resource.Layout.row_switch;
		private int FooterRowLayout => Resource.Layout.row_footer;

        protected override int SelectItemViewType(MvxNotifyPropertyChanged forItemObject)
        {
            if (forItemObject is NameValueRowViewModel)
                return NameValueLayout;

            if (forItemObject is SwitchRowViewModel)
                return SwitchLayout;
			if (forItemObject is SettingsListViewModel.SettingsFooterRowViewModel)
				return FooterRowLayout;

            // Any other row type throws MvxException; a null row fails earlier, in GetType().
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
