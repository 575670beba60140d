/*
 * Receives a year, month and day picked for the view with the given id.
 */
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SelvaVan.Droid.UI.Activities.Dashboard
{
    public interface ICalendarDialog
    {
        void SetFromToDate(int viewId, int year, int month, int dayOfMonth);
    }
}
