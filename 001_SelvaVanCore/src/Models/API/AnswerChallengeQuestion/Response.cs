/*
 * Reply to a challenge answer: Info holds whether the answer was valid plus an ESignInfo, and is
 * exposed again as AnswerSecurityQuestionInfo.
 */
using SelvaVan.Core.Models.API.ValidateSecureId;

namespace SelvaVan.Core.Models.API.AnswerChallengeQuestion
{
    public class Response : BaseAPIResponse<AnswerSecurityQuestionResult>
    {
        public AnswerSecurityQuestionResult AnswerSecurityQuestionInfo => Info;
    }

    public class AnswerSecurityQuestionResult
    {
        public ESignInfo ESign;
        public bool IsValidAnswer;
    }
}
