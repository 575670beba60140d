/*
 * A name/value row that also carries a Header and a Description, the two extra texts
 * IMultilineRowViewModel asks for; shipping option rows build on it.
 */
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class MultilineRowViewModel : NameValueRowViewModel, IMultilineRowViewModel
    {
        private string header;
        private string description;

        /// <summary>
        /// Header and Description are set through their properties after the base constructor has
        /// stored the name and value.
        /// </summary>
        public MultilineRowViewModel(string header, string name, string value, string description) : base(name, value)
        {
            Header = header;
            Description = description;
        }

        public string Header
        {
            get { return header; }
            set { SetProperty(ref header, value); }

        }

        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }
    }
}
