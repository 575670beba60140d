using SelvaVan.Core.Models.API.CardManagement.CardsToReplace;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    /// <summary>
    /// Passed to the review step; both fields are public so that step can read them directly.
    /// </summary>
    public class ReviewLostStolenParameter
    {
        // The card to replace and the reason
        public ReplaceCardInfo CardInfo;
        // The card Id we can use to replace the card
        public string CardId;
        public ReviewLostStolenParameter(ReplaceCardInfo cardInfo, string cardId)
        {
            this.CardInfo = cardInfo;
            this.CardId = cardId;
        }
    }
}
