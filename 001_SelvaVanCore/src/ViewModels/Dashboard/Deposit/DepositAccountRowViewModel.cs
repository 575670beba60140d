/*
 * Turns a share record into a name/value table row: its description is the name and its balance,
 * formatted as currency, is the value, with no image.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.Deposit
{
    public class DepositAccountRowViewModel : NameValueRowViewModel
    {
        public ShareInfo Info{get;set;}

        /// <summary>
        /// The base call reads info before the body runs, so a null share throws here.
        /// </summary>
        public DepositAccountRowViewModel(ShareInfo info):base(info.Description, info.Balance.ToString("C",Culture.USEnglish),image: Image.None)
        {
            Info = info;
        }

        public bool IsAvailable => true;
    }
}
