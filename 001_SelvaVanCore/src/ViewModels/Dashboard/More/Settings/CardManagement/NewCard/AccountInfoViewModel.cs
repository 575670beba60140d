/*
 * Wraps one account offered for a new card as a table row, labelled by an explicit name or by the
 * account description and share ID, with the card type as Description.
 */
using SelvaVan.Core.Models.API.CardManagement.NewCardAccounts;
using SelvaVan.Core.ViewModels.Table;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.NewCard
{
    public class AccountInfoViewModel : NameValueRowViewModel
    {
        public OrderNewCardAccountInfo AccountInfo;

        string description;
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                SetProperty(ref description, value);
            }
        }

        public AccountInfoViewModel(OrderNewCardAccountInfo info, string name = null, string value = null) : base(name, value)
        {
            AccountInfo = info;
            // An explicit name wins; otherwise a non-blank ShareID is appended, so "Checking" with
            // "S1" gives "Checking (S1)".
            if (name != null)
            {
                Name = name;
            }
            else if (!string.IsNullOrWhiteSpace(info.ShareID))
            {
                Name = $"{info.AccountDescription} ({info.ShareID})";
            }
            else
            {
                Name = info.AccountDescription;
            }

            Description = info.CardTypeDesc;
        }
    }
}
