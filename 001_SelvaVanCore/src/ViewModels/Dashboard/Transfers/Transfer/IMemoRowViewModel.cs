/*
 * Exposes a read-only name and value pair that raises MvvmCross property-change notifications.
 */
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    public interface IMemoRowViewModel : IMvxNotifyPropertyChanged
    {
        string Name { get; }
        string Value { get; }
    }
}
