/*
 * Tells a binding whether a row list has finished loading: true only for a non-empty
 * IList<RowViewModel> with no loading or load-more placeholder rows.
 */
using System;
using System.Globalization;
using System.Linq;
using MvvmCross.Platform.Converters;
using SelvaVan.Core.ViewModels.Table;
using System.Collections.Generic;

namespace SelvaVan.Core.Converters
{
    public class FinishedLoadingRowViewModelsValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewModels = value as IList<RowViewModel>;
            var hasRowViewModels = value is IList<RowViewModel>;
            var rowViewModelsHasItems = hasRowViewModels && viewModels.Count > 0;
            // Null, non-list values and empty lists count as unfinished; three rows ending in a
            // LoadMoreViewModel also give false.
            var isNotFinishedLoadingRowViewModels = !rowViewModelsHasItems || viewModels.Any(x => x is LoadingRowViewModel || x is LoadMoreViewModel);

            return !isNotFinishedLoadingRowViewModels;
        }
    }
}
