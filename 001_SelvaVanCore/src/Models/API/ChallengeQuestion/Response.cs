/*
 * Challenge-question result: Response exposes the fields of its ChallengeQuestionResponse payload
 * as read-only properties, and each one reads Info on every access.
 */
using System.Collections.Generic;

namespace SelvaVan.Core.Models.API.ChallengeQuestion
{
	public sealed class Response : BaseAPIResponse<ChallengeQuestionResponse>
	{
		/// <summary>
		/// Each of these getters throws NullReferenceException when Info is null.
		/// </summary>
		public int QuestionId => Info.QuestionId;

		public string Question => Info.Question;

		public bool IsCustomAnswer => Info.IsCustomAnswer;

		public IList<string> Answers => Info.Answers;
	}

	public sealed class ChallengeQuestionResponse
	{
		public int QuestionId;
		public string Question;
		public bool IsCustomAnswer;
        /// <remarks>Only if DistBoxCustomAnswerStyl = false</remarks>
		public IList<string> Answers;
	}
}
