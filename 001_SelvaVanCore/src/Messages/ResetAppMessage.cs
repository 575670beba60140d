/*
 * Messenger message for an app reset with two flags, one for PIN failure and one for
 * challenge-question failure, set at construction but writable afterwards.
 */
using MvvmCross.Plugins.Messenger;

namespace SelvaVan.Core.Messages
{
    public class ResetAppMessage : MvxMessage
    {
        public bool PinFailed { get; set; }
        public bool ChallengeQuestionFailed { get; set; }

        public ResetAppMessage(object sender, bool pinFailed, bool challengeQuestionFailed) : base(sender)
        {
            PinFailed = pinFailed;
            ChallengeQuestionFailed = challengeQuestionFailed;
        }
    }
}
