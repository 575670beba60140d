/*
 * Starts dragging a recycler row on long press by passing its view holder to an
 * IOnStartDragListener; the account list adapter attaches one to each account row.
 */
using System;
using Android.Views;
using Android.Support.V7.Widget;

namespace SelvaVan.Droid.Fragments.Dashboard.Accounts
{
    public class AccountsTouchListenerHelper
        : Java.Lang.Object, View.IOnLongClickListener
    {
        private readonly RecyclerView.ViewHolder _itemHolder;
        private readonly IOnStartDragListener _listener;

        public AccountsTouchListenerHelper(RecyclerView.ViewHolder holder, IOnStartDragListener listener)
        {
            _itemHolder = holder;
            _listener = listener;
        }

        /// <summary>
        /// Returning true consumes the long click, so no other long-press handling runs.
        /// </summary>
        public bool OnLongClick(View v)
        {
            _listener.OnStartDrag(_itemHolder);
            return true;
        }
    }
}
