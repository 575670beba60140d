/*
 * Turns a bound collection of scheduled payment rows into a flag telling whether any payments are
 * pending, so a view can show or hide content by it.
 */
using Cheesebaron.MvxPlugins.Settings.Interfaces;
using MvvmCross.Platform.UI;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using MvvmCross.Platform.Converters;
using static SelvaVan.Core.ViewModels.BillPay.PendingPayments.PendingPaymentsViewModel;

namespace SelvaVan.Core.ViewModels.BillPay.PendingPayments
{
    public class PendingPaymentsCountValueConverter : MvxValueConverter<ObservableCollection<ScheduledPaymentsRowViewModel>, bool>
    {
        protected override bool Convert(ObservableCollection<ScheduledPaymentsRowViewModel> value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty collection gives false, and one or more rows gives true.
            return value.Count > 0;
        }
    }
}
