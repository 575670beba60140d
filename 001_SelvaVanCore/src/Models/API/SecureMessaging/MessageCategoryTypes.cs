/*
 * Message topic codes fixed explicitly at numbers in the 900s and 1000s. They are listed out of
 * numeric order, so a member's position says nothing about its value.
 */
namespace SelvaVan.Core.Models.API.SecureMessaging
{
    public enum MessageCategoryTypes
    {
        ACH_NEW = 910,
        ACH_TRANS_INQ = 902,
        BILL_PAY_TRANS_INQ = 901,
        CC_ENROLL_AUTO = 907,
        GENERAL = 1000,
        LOAN_INQ = 1051,
        CONTACT = 903,
        HIST_TRANS_INQ = 900,
        OPT_TRANS_INQ = 904,
        NEW_CHK_ACT_CRT = 906,
        CHECK_COPY = 909,
        SEC_INQ = 905,
        TRX_INQ = 1001,
        WEB_REP_INQ = 1052
    }
}
