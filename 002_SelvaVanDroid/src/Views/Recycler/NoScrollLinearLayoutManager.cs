using Android.Content;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Views.Recycler
{
    /// <summary>
    /// Vertical linear layout manager that never scrolls by itself, for a list nested in an outer
    /// scrolling container that does the scrolling.
    /// </summary>
    public class NoScrollLinearLayoutManager : LinearLayoutManager
    {
        public NoScrollLinearLayoutManager(Context context) : base(context)
        {
        }

        public override bool CanScrollVertically()
        {
            return false;
        }
    }
}
