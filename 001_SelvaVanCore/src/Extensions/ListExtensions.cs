/*
 * Helpers for lists of ISelectable items and for lists of SectionViewModel sections. Each section
 * overload runs the flat version on that section's Items, so selection behaves the same with or
 * without sections; a few general helpers pad, search or filter any IList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.Extensions
{
	public static class ListExtensions
	{
		/// <summary>
		/// Pads with default(T) until the index exists: a two-item list with index 4 gets three
		/// defaults, then item 4 is set, leaving five items.
		/// </summary>
		public static void AddOrUpdateValue<T>(this IList<T> list, T obj, int index)
		{
			while (list.Count < index + 1) list.Add(default(T));
			list[index] = obj;
		}

		/// <summary>
		/// Needs the exact runtime type, so a subclass fails; the while returns on its first pass
		/// and only checks bounds, so an index past the end gives false.
		/// </summary>
		public static bool IsTypeAtIndex<T>(this IList<T> list, Type t, int index)
		{
			while (list.Count > index) return list[index].GetType() == t;
			return false;
		}

		public static int IndexOf<T>(this IList<T> list, Func<T,bool> predicate)
		{
			for (var i=0; i < list.Count; i++)
				if (predicate(list[i]))
					return i;
			
			return -1;
		}

        public static bool Contains<T>(this IList<T> list, Func<T, bool> predicate)
        {
            foreach (var item in list)
            {
                if (predicate(item))
                    return true;
            }

            return false;
        }

		/// <summary>
		/// Items are compared as object references, so every other item, even one equal by Equals,
		/// is deselected.
		/// </summary>
		public static void SelectItem<T>(this IList<T> list, T obj) where T : ISelectable
		{
			foreach (var item in list)
				item.Selected = (object)item == (object)obj;
		}

		/// <summary>
		/// The item at index becomes the only selected one and is returned; an index outside the
		/// list deselects everything and returns default(T).
		/// </summary>
		public static T SelectItemAtIndex<T>(this IList<T> list, int index) where T : ISelectable
		{
			T returnItem = default(T);
			for (var i=0; i < list.Count; i++)
			{
				var item = list[i];
				item.Selected = i == index;

                var rItem = list[i];
				if (rItem.Selected)
					returnItem = list[i];
			}

            return returnItem;
		}

        public static T GetSelectedItem<T>(this IList<T> list) where T : ISelectable
        {
            return list.FirstOrDefault(fz => fz.Selected);
        }

        /// <summary>
        /// Gives 0 when nothing is selected, the same as when the first item is.
        /// </summary>
        public static int GetSelectedItemIndex<T>(this IList<T> list) where T : class, ISelectable
        {
            var item = list.GetSelectedItem();
            return item != null
                ? list.IndexOf(item)
                : 0;
        }

        public static void DeselectAll<T>(this IList<T> list) where T : ISelectable
        {
            foreach (var item in list)
                item.Selected = false;
        }

        /// <summary>
        /// Only sets Selected on items that objList.Contains finds and never clears any, so call
        /// DeselectAll first to get an exact set.
        /// </summary>
        public static void SelectedItems<T>(this IList<T> list, IList<T> objList) where T : ISelectable
        {
            foreach (var item in list)
            {
                if (objList.Contains(item))
                    item.Selected = true;
            }
        }

        public static void SelectItem<T>(this IList<SectionViewModel<T>> list, T obj) where T : class, ISelectable, IMvxNotifyPropertyChanged
        {
            foreach (var item in list)
                item.Items.SelectItem(obj);
        }

        public static void SelectItems<T>(this IList<SectionViewModel<T>> list, IList<T> objList) where T : class, ISelectable, IMvxNotifyPropertyChanged
        {
            foreach (var item in list)
                item.Items.SelectedItems(objList);
        }


		public static T GetSelectedItem<T>(this IList<SectionViewModel<T>> list) where T : class, ISelectable, IMvxNotifyPropertyChanged
		{
			return list.SelectMany(ga => ga.Items).FirstOrDefault(gb => gb.Selected);
		}

		public static void DeselectAll<T>(this IList<SectionViewModel<T>> list) where T : class, ISelectable, IMvxNotifyPropertyChanged
		{
			foreach (var item in list)
				item.Items.DeselectAll();
		}

        public static void RemoveAll<T>(this IList<T> list, Func<T, bool> predicate)
        {
			// Matches are copied with ToList first so the list is not changed while Where is still
			// enumerating it.
			foreach (var item in list.Where(predicate).ToList())
				list.Remove(item);
		}
	}
}
