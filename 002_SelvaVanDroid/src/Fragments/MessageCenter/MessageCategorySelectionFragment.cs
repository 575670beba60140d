/*
 * Shows the message category choices of the compose workflow as a two-column grid inside the
 * workflow host's content frame, with the header and buttons coming from the base form fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;

using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Droid.Activities.MessageCenter;
using SelvaVan.Droid.Views.Recycler;

using Android.Support.V7.Widget;

using MvvmCross.Droid.Views.Attributes;

namespace SelvaVan.Droid.Fragments.MessageCenter
{
    [MvxFragmentPresentation(typeof(MessageComposeWorkflowViewModel), Resource.Id.content_frame)]
    [Register("selvavan.droid.fragments.messagecenter.MessageCategorySelectionFragment")]
    public class MessageCategorySelectionFragment : FormFragment<MessageCategorySelectionViewModel>
    {
        protected override int LayoutResource => Resource.Layout.message_center_compose_category_selection;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            var recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            // The spacing decoration and grid manager are attached right after the base fragment
            // inflates the layout, so they apply to every view this method creates.
            recycler.AddItemDecoration(new GridSpacingItemDecoration());
            // A span count of 2 makes two columns, and a grid manager with its default vertical
            // orientation fills each row left to right before starting the next.
            recycler.SetLayoutManager(new GridLayoutManager(Context, 2));
            return view;
        }
    }
}
