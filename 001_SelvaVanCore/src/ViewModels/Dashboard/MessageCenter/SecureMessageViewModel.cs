/*
 * Bindable state for one secure message. Each setter goes through SetProperty, which stores the
 * value and raises change notification only when it differs from the current one, so bound rows
 * refresh in place.
 */
using System;
using SelvaVan.Core.Models.API.SecureMessaging;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
    /// <summary>
    /// One message of a thread as shown in the message center detail list.
    /// </summary>
    public class SecureMessageViewModel : MvxNotifyPropertyChanged
    {
        private int _messageID;
        private MessageInitiation _initiation;
        private string _message;
        private DateTime _dateSent;
        private string _initials;
        private bool _isRead;

        public int MessageID
        {
            get { return _messageID; }
            set { SetProperty(ref _messageID, value); }
        }

        public MessageInitiation Initiation
        {
            get { return _initiation; }
            set { SetProperty(ref _initiation, value); }
        }

        public string Message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        /// <summary>
        /// ThreadViewModel takes the newest DateSent of its messages as LastMessageDateTime, but
        /// changing DateSent here does not notify that property; only the thread's Messages setter
        /// raises it.
        /// </summary>
        public DateTime DateSent
        {
            get { return _dateSent; }
            set { SetProperty(ref _dateSent, value); }
        }

        public string Initials
        {
            get { return _initials; }
            set { SetProperty(ref _initials, value); }
        }

        /// <summary>
        /// A thread's ContainsUnread is a separate flag and is not recomputed when IsRead changes
        /// here.
        /// </summary>
        public bool IsRead
        {
            get { return _isRead; }
            set { SetProperty(ref _isRead, value); }
        }
    }
}
