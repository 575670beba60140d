/*
 * Lets the user edit a bill payee's nickname. The update command is enabled only for non-blank
 * text, and a remaining-characters hint follows each change. Loading a payee copies its nickname
 * through the same setter, and the generic Value property routes there too. On update, the
 * nickname is written back to the payee and saved, analytics is sent, and the screen closes.
 */
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.BillPay.Payees;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.BillPay;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.ManagePayee
{
    public class EditNicknameViewModel : BaseFieldEntryEditPayeeViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        /// <summary>
        /// Looked up once for the type; the hint picks the singular or plural form by count.
        /// </summary>
        private static readonly string charactersRemaining = StringServices.LocalizedString("CharactersRemaining");
        private static readonly string charactersRemainingSingle = StringServices.LocalizedString("CharactersRemainingSingle");

        private string _nickname;

        public EditNicknameViewModel(IBillPayService service,
                                     IBillPayeeAccountsRepository repository)
                                     : base(service, repository)
        {
            Title = StringServices.LocalizedString("NicknameFieldTitle");
            Header = StringServices.LocalizedString("NextAddPayee");
            // Stays disabled until a non-blank nickname is set.
            UpdateUserCommand.Enabled = false;
            UpdateUserCommand.Title = StringServices.LocalizedString("NextAddPayee");
        }

        protected override BillPayee payee
        {
            get { return base.payee;
            }
            set
            {
                base.payee = value;
                // Assigned through the property, not the field, so the command state and hint
                // match the loaded payee.
                Nickname = value.NickName;
            }
        }

        public override string Value
        {
            get
            {
                return Nickname;
            }
            set
            {
                Nickname = value;
            }
        }

        #region Properties

        public string Nickname
        {
            get { return _nickname; }
            set
            {
                UpdateUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);

                this.SetProperty(ref _nickname, value, "Nickname");

                // A null value counts as length 0, giving 25; 24 characters leaves 1 and uses the
                // singular text.
                var remaining = CharacterLimit - (value?.Length ?? 0);
                Hint = string.Format("{0} {1}",
                                     remaining,
                                     remaining == 1 ? charactersRemainingSingle : charactersRemaining);
            }
        }

        public int CharacterLimit
        {
            get { return 25; }
        }

        #endregion

        protected override async Task DoUpdate()
        {
            // When the tuple's first item is true, nothing is saved and the screen stays open.
            if (this.HasBlacklist().Item1) return;

            payee.NickName = Nickname;
            // Awaited first, so analytics and closing run only once the save completes.
            await UpdatePayee(payee);

            _analyticsService.SendEvent("post-login", "edit-billpayee", null, new System.Collections.Generic.Dictionary<string, string> { { "button", "edit-billpayee" } });

            await _navigationService.Close(this);
        }
    }
}
