/*
 * Carries an API response message in a public field, which is set through the constructor.
 */
using SelvaVan.Core.Models.API;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    public class InvalidCardNumberParameters
    {
        public BaseAPIResponse.MessageStruct Message;
        public InvalidCardNumberParameters(BaseAPIResponse.MessageStruct message)
        {
            Message = message;
        }
    }
}
