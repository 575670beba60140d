/*
 * Shows one secure-message thread and sends a reply to it. Prepare takes the thread and initials
 * from navigation parameters. The Value setter tracks the reply text and, on each change, enables
 * or disables the send command and rewrites the character-count hint. SendMessage appends the
 * reply to the thread at once and posts it to the service. On success it refreshes threads from
 * the repository; on failure it removes the appended reply. A messenger subscription swaps in the
 * repository's copy of the same thread, and Dispose ends it.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Models.API.SecureMessaging.ComposeMessage;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;

using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter
{
    [Analytics("Secure Message Detail", "Message Center")]
    public class MessageCenterDetailViewModel : LoadableViewModel, IFieldEntryViewModel<string>, ICharacterLimitFieldEntryViewModel<string>, IMvxViewModel<MessageCenterDetailParameters>
    {
        private readonly ISecureMessagesService _service;
        private readonly ISecureMessagesRepository _repository;
        private readonly IMvxMessenger _messenger;
        private readonly MvxSubscriptionToken _threadsUpdatedSubscriptionToken;
        private ThreadViewModel _thread;

        /// <summary>
        /// Formatted with a count and one of the two count strings below, using the singular one
        /// when exactly one character remains.
        /// </summary>
        private static readonly string HintFormatString = StringServices.LocalizedString("Secure_compose_message_count_format");

        private readonly static string CharacterCountString =
            StringServices.LocalizedString("secure_message_remainingcount_text");

        private readonly static string CharacterCountSingularString =
            StringServices.LocalizedString("secure_message_lastcharacter_text");
        private string _hint;
        public string _MessageText = "";
        private AsyncUserCommand _sendUserCommand = AsyncUserCommand.Default;
        private string _initials = "";

        public MessageCenterDetailViewModel(ISecureMessagesService service,
             ISecureMessagesRepository repository, IMvxMessenger messenger)
        {
            _service = service;
            _repository = repository;
            _messenger = messenger;

            // The token is kept so Dispose can unsubscribe; without that, repository updates would
            // keep reaching this instance.
            _threadsUpdatedSubscriptionToken = _messenger.Subscribe<SecureMessagesRepository.ThreadsUpdatedMessage>(OnThreadsUpdated);

            SendUserCommand = new AsyncUserCommand(SendMessage,
                StringServices.LocalizedString("load_send_text_label"));

            // Before any typing, the hint shows the full limit, 2000, with the plural wording.
            Hint = string.Format(HintFormatString, CharacterLimit, CharacterCountString);
        }

        public void Prepare(MessageCenterDetailParameters parameter)
        {
            _initials = parameter.Initials;
            // Assigns the field directly, so Thread raises no change notification here;
            // parameter.Thread must be non-null because the next line reads its Subject.
            _thread = parameter.Thread;
            Title = Thread.Subject;
        }

        public ThreadViewModel Thread
        {
            get { return _thread; }
            set { SetProperty(ref _thread, value); }
        }

        public string Hint
        {
            get { return _hint; }
            set
            {
                SetProperty(ref _hint, value);
            }
        }

        public string ReplyTitle
        {
            get { return StringServices.LocalizedString("SECURE_REPLY_MESSAGE_TITLE"); }
        }

        public override string HelpKey
        {
            get { return "ML_help_screen_message_center_detail"; }
        }

        public string MessagePlaceholder
        {
            get { return StringServices.LocalizedString("SECURE_REPLY_MESSAGE"); }
        }

        public string Value{
            get { return _MessageText; }
            set
            {
                SetProperty(ref _MessageText, value);
                // Sending needs non-blank text of at most CharacterLimit characters; the null
                // check short-circuits before Length is read.
                SendUserCommand.Enabled = !string.IsNullOrWhiteSpace(_MessageText) && value.Length <= CharacterLimit;
                // Example: 1999 characters leave 1, which picks the singular string; 2001 leave -1
                // while send is disabled.
                var remaining = CharacterLimit - (value != null ? value.Length : 0);
                Hint = String.Format(HintFormatString, remaining, remaining == 1 ? CharacterCountSingularString : CharacterCountString);
                                             }
        }

        public AsyncUserCommand SendUserCommand
        {
            get { return _sendUserCommand; }
            set { SetProperty(ref _sendUserCommand, value); }
        }

        public int CharacterLimit {
            get { return 2000; }
        }

        public string Initials
        {
            get { return _initials; }
            set { SetProperty(ref _initials, value); }
        }

        public async Task SendMessage()
        {
            SecureMessageViewModel sentMessage = new SecureMessageViewModel {
                Message = Value,
                Initiation = MessageInitiation.CUSTOMER,
                Initials = Initials
            };

            // Replies to the newest message, so the thread must hold at least one message.
            var request = new Request
            {
                ParentMessageId = Thread.Messages[Thread.Messages.Count - 1].MessageID,
                MessageBody = MessageCenterUtil.ConvertMultipleNewLinesToSingle(Value),
                MessageCategoryType = Thread.CategoryType,
                Subject = Thread.Subject
            };

            // Clearing the text through the Value setter also disables sending and resets the hint
            // to the full limit.
            Value = "";
            // The reply is shown before the call returns; DateSent stays unset until the post
            // succeeds.
            Thread.Messages.Add(sentMessage);

            var result = await Load.Post(request).Call(_service.ComposeMessage);
            if (result.IsSuccess)
            {
                sentMessage.DateSent = DateTime.Now;
                // Thread is replaced only when the repository publishes ThreadsUpdatedMessage,
                // which OnThreadsUpdated handles.
                await _repository.RetrieveThreads(Initials);
            }
            else
            {
                // Removes the appended reply; the typed text is not restored.
                Thread.Messages.Remove(sentMessage);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            _messenger.Unsubscribe<SecureMessagesRepository.ThreadsUpdatedMessage>(_threadsUpdatedSubscriptionToken);
        }

        /// <summary>
        /// Matches by ThreadID against the repository's list and takes the first match; if none
        /// matches, Thread stays as it was.
        /// </summary>
        private void OnThreadsUpdated(SecureMessagesRepository.ThreadsUpdatedMessage message)
        {
            foreach (var thread in _repository.Threads)
            {
                if (thread.ThreadID == this.Thread.ThreadID)
                {
                    Thread = thread;
                    break;
                }
            }
        }
    }
}
