/*
 * A base for selectable table rows that holds bindable enabled, selected, tap-callback and
 * auto-deselect state, each notifying through SetProperty. The constructors chain, each one adding
 * one setting on top of the simpler one, so every form ends in the basic constructor.
 */
using System;
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Table
{
  public class RowViewModel : MvxNotifyPropertyChanged, ISelectable
  {
    public bool Enabled
    {
      get { return enabled; }
      set { SetProperty(ref enabled, value); }
    }

    public bool Selected
    {
      get { return selected; }
      set { SetProperty(ref selected, value); }
    }

    public Action OnSelected
    {
      get { return onSelected; }
      set { SetProperty(ref onSelected, value); }
    }

    public bool DeselectAutomatically
    {
      get { return deselectAutomatically; }
      set { SetProperty(ref deselectAutomatically, value); }
    }

    /// <summary>
    /// Although the field below starts as true, this constructor always overwrites it; for example,
    /// passing false leaves the row disabled.
    /// </summary>
    public RowViewModel(bool enabled = true, bool selected = false)
    {
      Enabled = enabled;
      Selected = selected;
    }

    public RowViewModel(Action onSelected, bool enabled = true, bool selected = false) : this(enabled, selected)
    {
      OnSelected = onSelected;
    }

    /// <summary>
    /// DeselectAutomatically stays false unless a row is built through this constructor or the
    /// property is set later.
    /// </summary>
    public RowViewModel(bool deselectAutomatically, Action onSelected, bool enabled = true, bool selected = false) : this(onSelected, enabled, selected)
    {
      DeselectAutomatically = deselectAutomatically;
    }

      private bool enabled = true;
      private bool selected;
      private Action onSelected;
      private bool deselectAutomatically;
  }
}
