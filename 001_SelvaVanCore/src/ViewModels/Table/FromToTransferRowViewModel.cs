/*
 * A table row that holds a source and a destination account for a transfer, with bindable enable
 * flags for each side. Taps on either side run through a command into a callback supplied by the
 * owning screen. Setting either account also raises change notifications for the description and
 * owner-name strings derived from it, so bound views refresh. The constructor sets only the source
 * account, so the destination and its derived strings stay null until it is assigned.
 */
using System;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Transfer.Accounts;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Table
{
  public class FromToTransferRowViewModel : RowViewModel, IFromToRowViewModel
  {
    public Action FromAccountSelectedAction;
    public Action ToAccountSelectedAction;

    /// <summary>
    /// Each read of this property builds a new command, and the handler reads
    /// FromAccountSelectedAction only when it runs, so a callback reassigned later still takes
    /// effect.
    /// </summary>
    public ICommand FromAccountSelected => new MvxCommand(FromAccountSelectedHandle);

    public TransferAccountInfo FromAccount
    {
      get { return fromAccount; }
      set
      {
        // The derived getters below compute from FromAccount and raise nothing themselves, so
        // without these two extra notifications bound labels would keep showing the previous
        // account.
        SetProperty(ref fromAccount, value);
        RaisePropertyChanged(() => FromAccountDescription);
        RaisePropertyChanged(() => FromAccountJointAccountOwner);
      }
    }

    public ICommand ToAccountSelected => new MvxCommand(ToAccountSelectedHandle);

    public TransferAccountInfo ToAccount
    {
      get { return toAccount; }
      set
      {
        SetProperty(ref toAccount, value);
        RaisePropertyChanged(() => ToAccountJointAccountOwner);
        RaisePropertyChanged(() => ToAccountDescription);
      }
    }

    /// <summary>
    /// A null account gives null strings instead of throwing; note that the source side reads
    /// FromDescription and the destination side reads ToDescription.
    /// </summary>
    public string FromAccountDescription => FromAccount?.FromDescription;
    public string ToAccountDescription => ToAccount?.ToDescription;
    public string FromAccountJointAccountOwner => FromAccount?.FullName;
    public string ToAccountJointAccountOwner => ToAccount?.FullName;

    private void ToAccountSelectedHandle()
    {
      ToAccountSelectedAction?.Invoke();
    }

    private void FromAccountSelectedHandle()
    {
      FromAccountSelectedAction?.Invoke();
    }

    private void RaiseSelected(Table.RowViewModel row)
    {
      row.OnSelected?.Invoke();
    }

    public bool ToAccountEnabled
    {
      get { return toAccountEnabled; }
      set { SetProperty(ref toAccountEnabled, value); }
    }

    /// <summary>
    /// The base call makes the row enabled and unselected; either callback may be null, since the
    /// handlers use ?.Invoke and a tap then does nothing.
    /// </summary>
    public FromToTransferRowViewModel(TransferAccountInfo fromAccount, Action onFromAccountSelected, Action onToAccountSelected) : base(true, false)
    {
      FromAccount = fromAccount;
      ToAccountSelectedAction = onToAccountSelected;
      FromAccountSelectedAction = onFromAccountSelected;
    }

      private bool toAccountEnabled;
      private TransferAccountInfo fromAccount;
      private bool fromAccountEnabled;
      private TransferAccountInfo toAccount;

      public bool FromAccountEnabled
      {
          get { return fromAccountEnabled; }
          set { SetProperty(ref fromAccountEnabled, value); }
      }
  }
}
