/*
 * Wraps one account transaction as a disabled name/value table row, whose name is the transaction
 * description and whose value is its amount as US-English currency.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.Account;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Platform;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.LostStolen
{
    public class TransactionRowViewModel : NameValueRowViewModel
    {

        #region StoryBoardParams

        public string Description => this.Name;
        public string Amount => this.Value;

        #endregion

        #region Backing Variables

        private TransactionInfo _transactionInfo;

        #endregion

        #region Properties

        public TransactionInfo TransactionInfo
        {
            get => _transactionInfo;
            set => SetProperty(ref _transactionInfo, value);
        }

        #endregion

        /// <summary>
        /// A null info throws before the base constructor runs; an amount of 12.5 is shown as
        /// "$12.50".
        /// </summary>
        public TransactionRowViewModel(TransactionInfo info) 
            : base(info.Description, info.TransactionAmount.ToString("C", Culture.USEnglish), false)
        {
            this.TransactionInfo = info;
            this.Enabled = false;
        }
    }
}
