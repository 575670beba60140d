/*
 * Row layout selector for the card management settings list. Name/value rows get cell_name_value,
 * a different layout from the row_name_value that SettingsListTemplateSelector uses for the same
 * row type.
 */
using SelvaVan.Core.ViewModels.Dashboard.More.Settings;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform.Exceptions;

namespace SelvaVan.Droid.Fragments.Dashboard
{
    public class SettingsCardManagementListTemplateSelector : AldevoTemplateSelector<MvxNotifyPropertyChanged>
    {
        private int NameValueLayout => Resource.Layout.cell_name_value;

        protected override int SelectItemViewType(MvxNotifyPropertyChanged forItemObject)
        {
            if (forItemObject is NameValueRowViewModel)
                return NameValueLayout;

            // Any other row throws; a null row fails earlier, in GetType().
            throw new MvxException($"Did not recognize RowViewModel type {forItemObject.GetType()}");
        }
    }
}
