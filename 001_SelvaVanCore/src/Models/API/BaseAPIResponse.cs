/*
 * Response fields shared by API calls (status flags, HTTP status code, unread count and a message
 * list) with lookups of message codes in that list.
 */
namespace SelvaVan.Core.Models.API
{
    using System;
    using System.Collections.Generic;
    using SelvaVan.Core.Models;

    public abstract class BaseAPIResponse
    {
        public struct MessageStruct
        {
            public string MessageCode;
            public string Message;

            /// <summary>
            /// The JSON key "MessageType" is read into Type, so the field name differs from the
            /// name on the wire.
            /// </summary>
            [Newtonsoft.Json.JsonProperty("MessageType")]
            public MessageType Type;
        }

        public IList<MessageStruct> Messages;
        public bool IsValid;
        public int HttpStatusCode;
        public int UnreadMessageCount;
        public bool IsError;

        /// <summary>
        /// A null message list yields false; codes are compared with ordinal, case-sensitive string
        /// equality.
        /// </summary>
        public bool ContainsMessageCode(string messageCode)
        {
            if (Messages == null)
                return false;

            foreach (MessageStruct item in Messages)
            {
                if (item.MessageCode.Equals(messageCode))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true when any message's code equals any entry of codes; a null or empty message
        /// list gives false.
        /// </summary>
        public bool ContainsOneOrMoreMessageCodes(string[] codes)
        {
            if (Messages == null)
                return false;

            bool found = false;

            foreach (MessageStruct item in Messages)
            {
                foreach (string code in codes)
                {
                    if (item.MessageCode.Equals(code))
                    {
                        found = true;
                        break;
                    }
                }
            }

            return found;
        }
    }
}
