/*
 * A bindable table row that shows a name, an optional value and an image, each raising change
 * notifications through SetProperty, with an optional tap callback.
 */
using System;
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Table
{
  public class NameValueRowViewModel : RowViewModel, IOptionViewModel
  {
    public string Name
    {
      get { return name; }
      set { SetProperty(ref name, value); }
    }

    public string Value
    {
      get { return value; }
      // The setter's implicit parameter is also called value, so this.value is needed to reach the
      // field.
      set { SetProperty(ref this.value, value); }
    }

    public Image Image
    {
      get { return image; }
      set { SetProperty(ref image, value); }
    }

    /// <summary>
    /// By default the value is null, the row is enabled and the image is Image.Alert; the row
    /// always starts unselected.
    /// </summary>
    public NameValueRowViewModel(string name, string value = null, bool enabled = true, Image image = Image.Alert) : base(enabled, false)
    {
      Name = name;
      this.Value = value;
      this.Image = image;
    }

    /// <summary>
    /// Chains to the constructor above, then sets the tap callback inherited from RowViewModel.
    /// </summary>
    public NameValueRowViewModel(Action onSelected, string name, string value = null, bool enabled = true, Image image = Image.Alert) : this ( name, value, enabled, image)
    {
      OnSelected = onSelected;
    }

      private string name;
      private string value;
      private Image image;
  }
}
