/*
 * Holds four account-related strings, an ID with and without a prefix plus nickname and product
 * name, as one object. The constructor stores each argument as given, with no checks.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class EditNicknameParameters
    {
        private string _prefixedId;
        public string PrefixedID { get => _prefixedId; set => _prefixedId = value; }

        private string _accountId;
        public string AccountID { get => _accountId; set => _accountId = value; }

        private string _nickname;
        public string Nickname { get => _nickname; set => _nickname = value; }

        private string _productName;
        public string ProductName { get => _productName; set => _productName = value; }

        /// <summary>
        /// Null or empty arguments are stored unchanged, so any checks on these values are left to
        /// the code that reads them.
        /// </summary>
        public EditNicknameParameters(string prefixedID, string accountID, string nickname, string productName)
        {
            PrefixedID = prefixedID;
            AccountID = accountID;
            Nickname = nickname;
            ProductName = productName;
        }
    }
}
