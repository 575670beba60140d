/*
 * Request body carrying the answer to one challenge question, identified by its id.
 */
namespace SelvaVan.Core.Models.API.AnswerChallengeQuestion
{
    public sealed class Request : BaseAPIRequest
    {
        public int QuestionId;
        public string Answer;
    }
}
