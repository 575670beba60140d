/*
 * Describes a selectable row that raises change notifications and shows two read-only date
 * strings, each with a title, plus an enabled flag.
 */
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Table
{
    public interface IWithdrawPostViewModel : IMvxNotifyPropertyChanged, ISelectable
    {
        string WithdrawDate { get; }
        string WithdrawTitle { get; }
        string PostDate { get; }
        string PostTitle { get; }
        bool Enabled { get; }
    }
}
