using System;
using System.Collections.ObjectModel;
using System.Linq;
using SelvaVan.Core.Models.API.SecureMessaging;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
    /// <summary>
    /// One secure message conversation: the messages that share a thread id, with the subject,
    /// body and category of its first message.
    /// </summary>
    public class ThreadViewModel : MvxNotifyPropertyChanged
    {
        private ObservableCollection<SecureMessageViewModel> _messages = new ObservableCollection<SecureMessageViewModel>();
        private bool _containsUnread;
        private bool _selected;
        private int _threadID;
        private string _subject;
        private string _body;
        private MessageCategoryTypes _categoryType;

        public int ThreadID
        {
            get { return _threadID; }
            set { SetProperty(ref _threadID, value); }
        }

        public string Subject
        {
            get { return _subject; }
            set { SetProperty(ref _subject, value); }
        }

        public string Body
        {
            get { return _body; }
            set { SetProperty(ref _body, value); }
        }

        public MessageCategoryTypes CategoryType
        {
            get { return _categoryType; }
            set { SetProperty(ref _categoryType, value); }
        }

        public bool ContainsUnread
        {
            get { return _containsUnread; }
            set { SetProperty(ref _containsUnread, value); }
        }

        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        /// <summary>
        /// The setter always raises, also for the same collection, so LastMessageDateTime is
        /// refreshed after messages are added.
        /// </summary>
        public ObservableCollection<SecureMessageViewModel> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                RaisePropertyChanged(() => Messages);
                RaisePropertyChanged(() => LastMessageDateTime);
            }
        }

        /// <summary>
        /// Date of the newest message in the thread.
        /// </summary>
        public DateTime LastMessageDateTime
        {
            get { return Messages.Select(m => m.DateSent).DefaultIfEmpty().Max(); }
        }
    }
}
