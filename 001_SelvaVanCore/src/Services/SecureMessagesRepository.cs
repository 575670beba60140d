/*
 * Fetches secure messages from a service, groups them into threads, sorts them, and publishes
 * changes through the MvvmCross messenger. RetrieveThreads builds the Threads collection that the
 * delete and undo methods later change, so it must run before RequestDeleteThread or
 * UndoDeleteThread, which use Threads directly. Deletion is staged: RequestDeleteThread removes a
 * thread locally and queues it with its position, UndoDeleteThread restores the oldest queued
 * thread, and PerformThreadDeletion sends every queued thread's message ids to the service in one
 * call. LastMessageCount publishes a change message only when its value differs, and cache
 * invalidation resets it to zero.
 */
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.SecureMessaging;
using SelvaVan.Core.Services.API.SecureMessages;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Services
{
    public class SecureMessagesRepository : BaseRepository, ISecureMessagesRepository
    {
        readonly IMvxMessenger messenger;
        readonly ISecureMessagesService secureMessagesService;

        public SecureMessagesRepository(ISecureMessagesService service, IMvxMessenger messenger, IInvalidateCacheService invalidateService) : base(invalidateService)
        {
            this.messenger = messenger;
            secureMessagesService = service;
        }

        int _lastMessageCount;
        public int LastMessageCount
        {
            get 
            { 
                return _lastMessageCount; 
            }
            set
            {
                // Publishes only on a real change, so setting 3 twice in a row sends one
                // NumberOfMessagesChanged.
                if(_lastMessageCount != value)
                {
                    _lastMessageCount = value;
                    messenger.Publish(new NumberOfMessagesChanged(this, value));
                }
            }
        }

        /// <summary>
        /// Messenger payload carrying the new message count, exposed through Messages.
        /// </summary>
        public class NumberOfMessagesChanged : Messages.AldevoMessage<int>
        {
            public int Messages
            {
                get { 
                    return MessageObject;
                }
            }
            public NumberOfMessagesChanged(object sender, int messages) : base(sender, messages) { }
        }

        public async Task<ObservableCollection<ThreadViewModel>> RetrieveThreads(string initials)
        {
            // Passes null as the request argument; if the result is not a success, the method
            // returns an empty collection and leaves Threads unchanged without publishing
            // anything.
            var messagesResult = await Load.Get().Call(secureMessagesService.RetrieveMessages, (string)null);
            if (messagesResult.IsSuccess)
            {
                var messagesBase = messagesResult.Value;
                // Sorting by ThreadId and then CreatedDate puts each thread's messages next to
                // each other in time order, which the loop needs because it starts a new thread
                // whenever the id changes. For example, ids 7,3,7 sort to 3,7,7 and give two
                // threads, where unsorted input would give three. A null Info leaves the
                // collection empty.
                var info = messagesBase?.Info?.OrderBy(m => m.ThreadId).ThenBy(m => m.CreatedDate)?.ToList();
                var threads = new ObservableCollection<ThreadViewModel>();
                if (info != null)
                {
                    ThreadViewModel thread = null;
                    SecureMessageViewModel message;

                    foreach (var item in info)
                    {
                        var body = WrapInSvoTags( item.Body );

                        // The thread's Subject, Body and CategoryType come from its earliest
                        // message, since that message is the first one seen for each id.
                        if(thread == null || thread.ThreadID != item.ThreadId)
                        {
                            if (thread != null)
                                threads.Add(thread);

                            thread = new ThreadViewModel()
                            {
                                ThreadID = item.ThreadId,
                                Subject = item.Subject,
                                Body = body,
                                CategoryType = item.CategoryType
                            };
                        }

                        thread.ContainsUnread = false;

                        // Messages the customer started always count as read. For other messages,
                        // the server's IsRead value replaces this default just below.
                        message = new SecureMessageViewModel()
                        {
                            MessageID = item.Id,
                            Initiation = item.Initiation,
                            Message = body,
                            DateSent = item.CreatedDate,
                            Initials = initials,
                            IsRead = item.Initiation == MessageInitiation.CUSTOMER
                        };

                        if (item.Initiation != MessageInitiation.CUSTOMER) {
                            message.IsRead = item.IsRead;
                        }

                        if (!message.IsRead)
                        {
                            thread.ContainsUnread = true;
                        }

                        thread.Messages.Add(message);
                        thread.Messages = thread.Messages;
                    }

                    // The loop adds a thread only when the next thread begins, so the last group
                    // has to be added here.
                    if(thread != null)
                        threads.Add(thread);
                }

                //Order the overall threads by last message date descending
                var result = threads.OrderByDescending(t => t.LastMessageDateTime);

                threads = new ObservableCollection<ThreadViewModel>(result);
                // Threads is replaced by this newest-first collection, so the positions used later
                // by delete and undo refer to this order.
                Threads = threads;

                var updatedMessage = new ThreadsUpdatedMessage(this, threads);
                messenger.Publish(updatedMessage);

                return threads;
            }

            return new ObservableCollection<ThreadViewModel>();
        }

        //Wraps message bodies that carry no svo tags
        private string WrapInSvoTags(string body)
        {
            if (!body.Contains("<svo>") && !body.Contains("</svo>")) {
                body = "<svo>" + body + "</svo>";
            }
            return body;
        }

        public ObservableCollection<ThreadViewModel> Threads { get; set; }

        /// <summary>
        /// async void, so callers cannot await it. It sends the ids of messages the customer did
        /// not start, comma-joined (ids 4 and 9 become "4,9"), and clears ContainsUnread only when
        /// the call succeeds. The Count check keeps the unseeded Aggregate away from an empty
        /// sequence.
        /// </summary>
        public async void MarkMessagesAsRead(ThreadViewModel vm)
        {
            var unreads = vm.Messages.Where(m => m.Initiation != MessageInitiation.CUSTOMER);
            if (unreads.Count() > 0)
            {
                var messages = unreads.Select(m => m.MessageID.ToString()).Aggregate((current, next) => current + "," + next);
                var call =  Load.Get().Call(secureMessagesService.MarkMessageAsRead, BaseAPIRequest.Empty, messages);
                var result = await call;
                if (result.IsSuccess)
                {
                    vm.ContainsUnread = false;
                }
            }
        }

        /// <summary>
        /// Each entry pairs a removed thread with its index in Threads at the moment it was
        /// removed.
        /// </summary>
        Queue<Tuple<ThreadViewModel, int>> threadsToDelete = new Queue<Tuple<ThreadViewModel, int>>();
        public void UndoDeleteThread()
        {
            if (threadsToDelete.Count > 0)
            {
                var tup = threadsToDelete.Dequeue();
                // Dequeue returns the oldest pending deletion first, which is reinserted at its
                // recorded index.
                Threads.Insert(tup.Item2, tup.Item1);
                messenger.Publish(new SecureMessagesRepository.ThreadsUpdatedMessage(this, Threads));
            }
        }

        public void RequestDeleteThread(ThreadViewModel vm)
        {
            threadsToDelete.Enqueue(new Tuple<ThreadViewModel, int>(vm, Threads.IndexOf(vm)));
            Threads.Remove(vm);
            messenger.Publish(new SecureMessagesRepository.ThreadsUpdatedMessage(this, Threads));
        }

        public async Task PerformThreadDeletion()
        {
            if (threadsToDelete.Count > 0)
            {
                string messageIds = "";
                try
                {
                    // The loop empties the queue until Dequeue throws on the empty queue. The
                    // seeded Aggregate puts a comma before every id, so threads holding ids 1,2
                    // and 5 give ",1,2,5". The queue is emptied before the service is called,
                    // whatever the call's result.
                    while(true)
                        messageIds = threadsToDelete.Dequeue().Item1.Messages.Select(m => m.MessageID.ToString()).Aggregate(messageIds, (current, next) => current + "," + next);
                }
                catch(InvalidOperationException)//This is only fired when the Queue is empty
                {
                    // Removes the single leading comma, turning ",1,2,5" into "1,2,5".
                    if(messageIds[0] == ',')
                        messageIds = messageIds.Substring(1);
                }

                var call = Load.Get().Call(secureMessagesService.DeleteMessages, BaseAPIRequest.Empty, messageIds);
                await call;
            }
        }

        /// <summary>
        /// Only the count is reset here; Threads and the pending-deletion queue are kept.
        /// </summary>
        public override void InvalidateCache()
        {
            LastMessageCount = 0;
        }

        /// <summary>
        /// Messenger payload holding the current thread collection; it is published after
        /// retrieval, after a removal and after an undo.
        /// </summary>
        public class ThreadsUpdatedMessage : Messages.AldevoMessage<ObservableCollection<ThreadViewModel>>
        {
            public ObservableCollection<ThreadViewModel> threads
            {
                get
                {
                    return MessageObject;
                }
            }
            public ThreadsUpdatedMessage(object sender, ObservableCollection<ThreadViewModel> threads) : base(sender, threads) { }
        }
    }
}
