/*
 * Holds a card identifier, set only through the constructor, as a parameter object.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class ReportFraudParameters
    {
        public string CardId;

        public ReportFraudParameters(string cardId)
        {
            CardId = cardId;    
        }
    }
}
