/*
 * Shows one message thread as a list that stays pinned to its newest entry, with a reply field
 * that carries an emoji filter. An adapter observer scrolls the list to the last item whenever
 * items are inserted. The template selector picks a row layout per message in two steps: the
 * message's initiation value gives a view type, and the view type gives a left or right layout.
 */
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Droid.Extensions;
using SelvaVan.Droid.Views;

using Android.Graphics;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using Android.Text;

using MvvmCross.Binding.ExtensionMethods;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Droid.Views.Attributes;
namespace SelvaVan.Droid.Fragments.MessageCenter
{
    [MvxFragmentPresentation(typeof(MessagesContainerViewModel), Resource.Id.content_frame,
        IsCacheableFragment = false
    )]
    [Register(nameof(MessageCenterDetailFragment))]
    public class MessageCenterDetailFragment : AldevoFragment<MessageCenterDetailViewModel>
    {
        protected override int LayoutResource => Resource.Layout.MessageCenterDetailFragment;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            var recycler = view.FindViewById<MvxRecyclerView>(Resource.Id.recycler);
            var editText = view.FindViewById<FontEditText>(Resource.Id.field_value);
            // The observer is registered on the adapter the recycler has when the view is created,
            // and it keeps its own reference to the recycler so it can scroll it.
            recycler.GetAdapter().RegisterAdapterDataObserver(new BottomPinAdapterObserver(recycler));

            //keeps the list view stuck to the bottom on keyboard input
            (recycler.GetLayoutManager() as LinearLayoutManager).StackFromEnd = true;
            editText.SetFilters(new IInputFilter[] {new EmojiFilter()});
        }

        public class BottomPinAdapterObserver : RecyclerView.AdapterDataObserver
        {
            readonly MvxRecyclerView _recycler;

            public BottomPinAdapterObserver(MvxRecyclerView recycler)
            {
                _recycler = recycler;
            }

            public override void OnItemRangeInserted(int positionStart, int itemCount)
            {
                // Scrolls to the last index by recounting ItemsSource on each insert; for example,
                // after two messages are added to a list of five, it scrolls to index 6.
                _recycler.SmoothScrollToPosition(
                    _recycler.Adapter.ItemsSource.Count() - 1); //ItemsSource is an IEnumerable in android
            }
        }
    }

    public class MessageTemplateSelector : MvxTemplateSelector<SecureMessageViewModel>
    {
        private const int Left = 0;
        private const int Right = 1;

        /// <summary>
        /// View type 0 gives the left row layout and 1 gives the right, matching the Left and Right
        /// values SelectItemViewType returns; any other type throws.
        /// </summary>
        public override int GetItemLayoutId(int fromViewType)
        {
            switch (fromViewType)
            {
                case 0:
                    return Resource.Layout.MessageCenterMessageRowLeft;
                case 1:
                    return Resource.Layout.MessageCenterMessageRowRight;
                default:
                    throw new MvvmCross.Platform.Exceptions.MvxException("Did not recognize item type " + fromViewType);
            }
        }

        protected override int SelectItemViewType(SecureMessageViewModel message)
        {
            // Only messages whose initiation is CUSTOMER go to the right-hand layout. Every other
            // value, including any added later, is shown on the left.
            if (message.Initiation != Core.Models.API.SecureMessaging.MessageInitiation.CUSTOMER)
            {
                return Left;
            }

            return Right;
        }
    }
}
