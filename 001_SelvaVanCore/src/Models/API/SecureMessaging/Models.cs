/*
 * Holds secure-message data: a category with its default flag, and a message with thread, routing,
 * content, read state and creation time. Messages sort by ThreadId alone.
 */
using System;

namespace SelvaVan.Core.Models.API.SecureMessaging
{
    public class SecureMessageCategoryInfo
    {
        public string Description;
        public bool IsDefault;
        public MessageCategory MessageCategory;
        public MessageCategoryTypes MessageCategoryType;
    }

    public class SecureMessageInfo : IComparable<SecureMessageInfo>
    {
        public int Id;
        public int ThreadId;
        public MessageInitiation Initiation;
        public MessageCategory Category;
        public MessageCategoryTypes CategoryType;
        public string CategoryDescription;
        public string From;
        public string To;
        public string Subject;
        public string Body;
        public bool IsRead;
        public MessageStatus MessageStatus;
        public DateTime CreatedDate;

        public int CompareTo(SecureMessageInfo obj)
        {
            // Thread 3 against thread 7 gives -4, so thread 3 sorts first and messages of one
            // thread end up next to each other.
            return (this.ThreadId - obj.ThreadId);
        }
    }
}
