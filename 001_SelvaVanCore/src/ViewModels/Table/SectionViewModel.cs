/*
 * A section of a grouped table that holds a name and an untyped item collection. The generic
 * subclass exposes the same items as a typed ObservableCollection and keeps a weak reference to a
 * parent view model. Name and SectionName share one storage field, and setting either one raises
 * notifications for both.
 */
using System.Collections;
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Table
{
  public class SectionViewModel : MvxNotifyPropertyChanged
  {
    public string Name
    {
      get { return SectionName; }
      set { SectionName = value; }
    }

    public string SectionName
    {
      get { return sectionName; }
      set
      {
        SetProperty(ref sectionName, value);
        RaisePropertyChanged(() => Name);
      }
    }

    public IEnumerable Items
    {
      get { return items; }
      set { SetProperty(ref items, value); }
    }
      private string sectionName;
      private IEnumerable items;
  }

	public class SectionViewModel<TSection> : SectionViewModel, IOptionViewModel where TSection : class, IMvxNotifyPropertyChanged  
	{
		/// <summary>
		/// Hides the base Items; the as cast yields null if the base property was set through a
		/// base reference to anything other than an ObservableCollection of TSection.
		/// </summary>
		public new System.Collections.ObjectModel.ObservableCollection<TSection> Items
		{
			get { return base.Items as System.Collections.ObjectModel.ObservableCollection<TSection>; }
			set { base.Items = value; }
		}

    /// <summary>
    /// Copies the list into a new ObservableCollection, so later changes to the caller's list are
    /// not seen by the section.
    /// </summary>
    public SectionViewModel(System.Collections.Generic.IList<TSection> items, string sectionName, MvxViewModel parent = null) : this(new System.Collections.ObjectModel.ObservableCollection<TSection>(items), sectionName, parent)
    {
    }

    public SectionViewModel(System.Collections.ObjectModel.ObservableCollection<TSection> items, string sectionName, MvxViewModel parent = null)
    {
      SectionName = sectionName;
      Parent = parent;
      Items = items;
    }

		public MvxViewModel Parent
		{
			get { return parent.Get(); }
			// Every set wraps the value, even null, in a new WeakReference, so the section never
			// keeps the parent alive, and because each wrapper is a distinct object the change
			// notification fires on every assignment.
			set { SetProperty(ref parent, new System.WeakReference<MvxViewModel>(value)); }
		}

        private System.WeakReference<MvxViewModel> parent;
  }
}
