namespace SelvaVan.Core.Models.API.CardManagement.FeatureList
{
    //Notes: We no longer use FeatureItemName, FeatureType will be the only key we'll use in checking to see what they have available
    public enum FeatureType
    {
        /// <summary>
        /// The values listed by each member are the old FeatureItemName codes for the same feature.
        /// </summary>
        LOSTSTOLEN, //FeatureItemName.ReportLost = LOSTREPORT
        REPLACE, //FeatureItemName.Replace = REPLACEMENT
        ACTIVATE,
        NEW, //FeatureItemName.ReplaceLost = NEWCARD
        ATMREBATE, //FeatureItemName.ATMRebate = ANONYMOUSATM
        TRAVELNOTIFICATION,
        MAKECREDITCARDPAYMENT
    }
}
