using System;

namespace SelvaVan.Core.ViewModels.Table
{
  /// <summary>
  /// Placeholder row shown while a list's rows are still loading; it cannot be selected.
  /// </summary>
  public class LoadingRowViewModel : RowViewModel
  {
    public LoadingRowViewModel() : base(false)
    {
    }
  }

  /// <summary>
  /// Last row of a paged list; selecting it runs loadMore to fetch the next page.
  /// </summary>
  public class LoadMoreViewModel : RowViewModel
  {
    public LoadMoreViewModel(Action loadMore) : base(loadMore)
    {
    }
  }
}
