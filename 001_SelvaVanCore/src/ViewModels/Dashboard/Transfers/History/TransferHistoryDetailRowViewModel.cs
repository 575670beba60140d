/*
 * Holds one labelled name/value pair for a detail row, raising change notifications through
 * SetProperty so bound views refresh.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.History
{
    public class TransferHistoryDetailRowViewModel : BaseViewModel
    {
        private string _name;
        private string _value;

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public string Value
        {
            get { return _value; }

            set
            {
                // A null or empty value is stored as "-", so a row never shows blank text; Name
                // gets no such substitution.
                this.SetProperty(ref _value, string.IsNullOrEmpty(value) ? "-" : value);
            }
        }

    }
}
