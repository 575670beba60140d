/*
 * Describes a view model that notifies on property change and shows departure and return dates
 * with titles. Its read-only Enabled sits beside ISelectable's Selected.
 */
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core
{
    public interface ITravelNotificationsDateViewModel : IMvxNotifyPropertyChanged, ISelectable
    {
        string DepartureDate { get; }
        string DepartureTitle { get; }
        string ReturnDate { get; }
        string ReturnTitle { get; }
        bool Enabled { get; }
    }
}
