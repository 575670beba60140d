/*
 * Describes a selectable row that raises change notifications and pairs two account descriptions,
 * each with its own selection command and enabled flag, plus an enabled flag for the whole row.
 */
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;

namespace SelvaVan.Core.ViewModels.Table
{
    public interface IFromToRowViewModel : IMvxNotifyPropertyChanged, ISelectable
    {
        string FromAccountDescription { get; }
        string ToAccountDescription { get; }
        ICommand FromAccountSelected { get; }
        ICommand ToAccountSelected { get; }
        bool ToAccountEnabled { get; }
        bool FromAccountEnabled { get; }
        bool Enabled { get; }
    }
}
