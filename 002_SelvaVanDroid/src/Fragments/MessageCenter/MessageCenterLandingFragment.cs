/*
 * Lists message threads and lets the user delete one by swiping it left, with a chance to undo. A
 * swipe goes from the touch helper callback to this fragment as dismiss delegate. The fragment has
 * the view model mark the thread for deletion and shows a snackbar with an undo action. When the
 * snackbar closes, its callback either undoes the deletion or has the view model carry it out.
 */
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using SelvaVan.Droid.UI.Views.Recycler.ItemDecorators;
using SelvaVan.Droid.Views.Recycler;

using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Views.Attributes;
using Math = System.Math;

namespace SelvaVan.Droid.Fragments.MessageCenter
{
    [MvxFragmentPresentation(typeof(MessagesContainerViewModel), Resource.Id.message_center_content_frame,
        IsCacheableFragment = false
    )]
    [Register(nameof(MessageCenterLandingFragment))]
    public class MessageCenterLandingFragment : AldevoFragment<MessageCenterLandingViewModel>, IOnItemDismissDelegate
    {
        protected override int LayoutResource => Resource.Layout.MessageCenterLandingFragment;

        private RecyclerView recycler;
        private UndoSnackbarCallback undoCallback;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            recycler = view.FindViewById<RecyclerView>(Resource.Id.recycler);
            recycler.HasFixedSize = true;
            // The divider flags turn off the dividers before the first row and after the last row.
            recycler.AddItemDecoration(new FirstLastDividerItemDecoration(Context, Resource.Drawable.divider_gray,
                showFirstDivider: false,
                showLastDivider: false
            ));

            // One callback instance serves every undo snackbar this view shows, so each dismissal
            // reaches this fragment through the same delegate.
            undoCallback = new UndoSnackbarCallback(this);
            var touchHelper = new ItemTouchHelper(new MessageItemTouchHelperCallback(
                recycler.GetAdapter() as AldevoRecyclerAdapter, this
            )
            );
            touchHelper.AttachToRecyclerView(recycler);

            // The handler is subscribed here and removed in OnDestroyView, so it is attached only
            // while the view exists; each time it runs, it removes the recycler's child views.
            ViewModel.MessageUpdateDone += OnMessageUpdateDone;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            ViewModel.MessageUpdateDone -= OnMessageUpdateDone;
        }

        private void OnMessageUpdateDone(object sender, System.EventArgs e)
        {
            recycler.RemoveAllViews();
        }

        public void ItemDismissRequested(ThreadViewModel vm)
        {
            ViewModel.RequestDeleteThread(vm);
            // At this point the thread is only marked for deletion; the snackbar's message and
            // action label come from the view model, and pressing the action undoes the deletion.
            ShowUndoToast(ViewModel.MessageDeletedText, undoCallback, ViewModel.UndoDeletionText,
                obj => { ItemDismissCancelled(); });
        }

        public void ItemDismissed()
        {
            ViewModel.PerformThreadDeletion();
        }

        public void ItemDismissCancelled()
        {
            ViewModel.UndoDeleteThread();
        }

        /// <summary>
        /// The snackbar is anchored to the activity's content view and shown for the short
        /// duration. The callback is set only when one is given, and the action only when both its
        /// label and click handler are given. The undo_color text colour is applied in every case.
        /// </summary>
        public void ShowUndoToast(string message, Snackbar.Callback callback = null, string actionName = null,
            System.Action<View> clickHandler = null)
        {
            var snackbar = Snackbar.Make(Activity.FindViewById(Android.Resource.Id.Content), message, Snackbar.LengthShort);
            if (callback != null)
            {
                snackbar.SetCallback(callback);
            }
            if (actionName != null && clickHandler != null)
            {
                snackbar.SetAction(actionName, clickHandler);
            }
            snackbar.SetActionTextColor(Android.Support.V4.Content.ContextCompat.GetColor(Activity as Context, Resource.Color.undo_color));
            snackbar.Show();
        }

        private class UndoSnackbarCallback : Snackbar.Callback
        {
            private IOnItemDismissDelegate _delegate;

            public UndoSnackbarCallback(IOnItemDismissDelegate dismissDelegate)
            {
                _delegate = dismissDelegate;
            }


            public override void OnDismissed(Snackbar snackbar, int e)
            {
                // Only a dismissal caused by pressing the action counts as undo; any other reason,
                // such as timing out, being swiped away or being replaced by a newer snackbar,
                // makes the deletion final.
                if (e == DismissEventAction)
                {
                    _delegate.ItemDismissCancelled();
                }
                else
                {
                    _delegate.ItemDismissed();
                }

                base.OnDismissed(snackbar, e);
            }
        }
    }

    public class MessageItemTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        private AldevoRecyclerAdapter _messageAdapter;
        private IOnItemDismissDelegate _itemDismissDelegate;

        /// <summary>
        /// There are no drag directions and left is the only swipe direction, so rows can be swiped
        /// left but never dragged.
        /// </summary>
        public MessageItemTouchHelperCallback(AldevoRecyclerAdapter adapter, IOnItemDismissDelegate dismissDelegate) : base(0, ItemTouchHelper.Left)
        {
            _messageAdapter = adapter;
            _itemDismissDelegate = dismissDelegate;
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder,
            RecyclerView.ViewHolder target)
        {
            return false;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            if (_itemDismissDelegate != null)
            {
                // AdapterPosition is read at swipe time, and the as cast passes null when the item
                // at that position is not a ThreadViewModel.
                _itemDismissDelegate.ItemDismissRequested(
                    _messageAdapter.GetItem(viewHolder.AdapterPosition) as ThreadViewModel
                );
            }
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView,
            RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                float width = viewHolder.ItemView.Width;
                // Alpha starts at 0.8 and falls with swipe distance, clamped at 0; for a
                // 1000-pixel row swiped 300 pixels, 0.8 - 1.3 × 0.3 = 0.41, and the row is fully
                // transparent from about 615 pixels on.
                float alphaStart = 0.8f - 1.3f*System.Math.Abs(dX)/width;
                viewHolder.ItemView.Alpha = alphaStart >= 0 ? alphaStart : 0;
                viewHolder.ItemView.TranslationX = dX;
            }
            else
            {
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }

        public override int GetSwipeDirs(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Returning 0 disables swiping for rows the adapter refuses, so OnSwiped is never
            // reached for them.
            if (!_messageAdapter.ItemCanBeSwiped(viewHolder.AdapterPosition))
            {
                return 0;
            }

            return base.GetSwipeDirs(recyclerView, viewHolder);
        }
    }
}
