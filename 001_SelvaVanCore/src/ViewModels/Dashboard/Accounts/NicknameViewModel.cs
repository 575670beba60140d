/*
 * Represents the nickname row of an account's details: it shows the localized label, the current
 * nickname and an edit icon, and on selection opens the nickname editor for that account.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class NicknameViewModel : ActionableAccountInfoViewModel
    {
        private readonly string _prefixedID;
        private readonly string _accountID;
        private readonly string _productName;

        public NicknameViewModel(string nickname, string prefixedID, string accountID, string productName, bool enabled = true)
        {
            this.Name = StringServices.LocalizedString("Lbl_Nickname");
            this.Value = nickname;
            _prefixedID = prefixedID;
            _accountID = accountID;
            _productName = productName;
            this.Image = AldevoImage.EditIcon;
            this.Enabled = enabled;
        }

        protected override async Task DoSelectedCommand()
        {
            // A disabled row ignores selection, so no editor is opened.
            if (!this.Enabled)
                return;

            // Passes the current Value, read when the row is selected rather than saved
            // separately, together with the stored IDs and product name.
            var parameters = new EditNicknameParameters(_prefixedID, _accountID, this.Value, _productName);
            await _navigationService.Navigate<EditNicknameViewModel, EditNicknameParameters>(parameters);
        }
    }
}
