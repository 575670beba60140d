/*
 * Carries the card identifier passed to the review step of card replacement.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class ReviewReplaceCardParameter
    {
        public string CardId;
        /// <summary>
        /// The value is stored exactly as given, and the field stays public and writable
        /// afterwards.
        /// </summary>
        public ReviewReplaceCardParameter(string cardId)
        {
            CardId = cardId;
        }
    }
}
