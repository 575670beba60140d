/*
 * Wraps one bill payee as a selectable name/value row. The base row gets the display name and
 * value text, and the payee itself is kept alongside.
 */
using SelvaVan.Core.ViewModels.Table;
using SelvaVan.Core.Models.API.BillPay.Payees;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill {
    public class BillPayeeViewModel : NameValueRowViewModel, IOptionViewModel {
        #region Vars
        public BillPayee Payee;
        #endregion

        #region Props

        /// <summary>
        /// Amount reads and writes the same storage as Value. The pay-to screen fills it with
        /// last-payment text.
        /// </summary>
        public string Amount
        {
            get { return Value; }
            set { Value = value; }
        }
        #endregion

        #region Lifecycle
        public BillPayeeViewModel(BillPayee payee, string name, string value) : base(name, value, true, default(Image)) {
            Payee = payee;
        }
        #endregion
    }
}
