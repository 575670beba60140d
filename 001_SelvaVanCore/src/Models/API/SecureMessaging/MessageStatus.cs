namespace SelvaVan.Core.Models.API.SecureMessaging
{
    /// <summary>
    /// Lifecycle of a message; members count up from 0, so order fixes their values.
    /// </summary>
    public enum MessageStatus
    {
        PENDING_DELIVERY,   //Message not yet delivered;
        ACTIVE, 	        //Message Delivered & Active
        MEMBER_ARCHIVED,	//Member Archived Message
        MEMBER_DELETED,     //Member Deleted Message
        /// <summary>
        /// Institution statuses come back as null in a member's list, so the member side never sees
        /// them.
        /// </summary>
        INSTITUTION_ARCHIVED,//Institution Archived; Null in list operation for member. Maintained for institution.
        INSTITUTION_DELETED //Institution Deleted; Null in list operation for member. Maintained for institution.
    }
}
