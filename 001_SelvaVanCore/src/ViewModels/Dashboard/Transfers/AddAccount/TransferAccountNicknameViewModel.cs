/*
 * Lets the user set a transfer account nickname of up to 90 characters. Prepare supplies the payee
 * id and the starting nickname. The save command either posts an update for an existing payee, or
 * keeps the nickname on the shared add-account container when there is no payee id. A successful
 * post also sends an analytics event and notifies the accounts repository. Apart from a blacklist
 * hit, the screen always closes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Models.API.Transfer.UpdateNickName;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Transfer;
using SelvaVan.Core.Utilities;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.AddAccount
{
    [Analytics("Transfer - Nickname", "Transfer")]
    public class TransferAccountNicknameViewModel : LoadableViewModel, IFormViewModel, ICharacterLimitFieldEntryViewModel<string>, IMvxViewModel<TransferAccountNicknameParameters>
    {
        private readonly ITransferAccountsRepository _transferAccountsRepository;
        private readonly ITransferService _transferService;

        private string _payeeId;
        private string _initialNickname;
        /// <summary>
        /// These labels are static, so they are looked up once for the type rather than once per
        /// instance.
        /// </summary>
        private static readonly string _cancelText = Services.StringServices.LocalizedString("Alert_Cancel");
        private static readonly string _saveText = Services.StringServices.LocalizedString("Alert_Save");
        public override string HelpKey => "Transfer_Help";
        public string ScreenTitle => Services.StringServices.LocalizedString("NicknameAccount_Title");
        public string TextEntryHint => Services.StringServices.LocalizedString("AccountNickname_Field");

        public TransferAccountNicknameViewModel(ITransferAccountsRepository transferAccountsRepository, ITransferService transferService)
        {
            _transferAccountsRepository = transferAccountsRepository;

            Subheader = Services.StringServices.LocalizedString("NicknameDescription");
            // The save button runs CompleteAsync under the localized button title.
            CompleteUserCommand = new AsyncUserCommand(CompleteAsync, Services.StringServices.LocalizedString("SaveNicknameButtonTitle"));
            Header = Services.StringServices.LocalizedString("External_Bank_Account_Title");
            _transferService = transferService;
        }

        private string _header;
        public string Header { get { return _header; } set { SetProperty(ref _header, value, "Header"); } }

        private string _subheader;
        public string Subheader { get { return _subheader; } set { SetProperty(ref _subheader, value, "Subheader"); } }

        private AsyncUserCommand _completeUserCommand;
        public AsyncUserCommand CompleteUserCommand { get { return _completeUserCommand; } set { SetProperty(ref _completeUserCommand, value, "CompleteUserCommand"); } }

        private string _hint;
        public string Hint { get { return _hint; } set { SetProperty(ref _hint, value, "Hint"); } }


        private string _value;
        public string Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value, "Value"); }
        }

        /// <summary>
        /// Fixed at 90 and exposed through the character-limit interface as the maximum length for
        /// Value.
        /// </summary>
        public int CharacterLimit => 90;

        /// <summary>
        /// Reads the payee id set in Prepare and the current Value, so it is only meaningful after
        /// Prepare has run.
        /// </summary>
        private Request ToUpdateNicknameRequest()
        {
            return new Request
            {
                PayeeId = _payeeId,                
                Nickname = this.Value,
            };
        }

        private async Task CompleteAsync()
        {            
            // When the first item of the blacklist check's tuple is true, the method returns
            // early: nothing is saved and the screen stays open.
            if (FieldEntryExtension.HasBlacklist(this).Item1)
            {
                return;
            }

            // With a payee id the nickname is posted to the server; without one it is only stored
            // on AddTransferAccountContainer.Current.
            if (_payeeId != null)
            {
                // EnabledLoadableProperty(this) passes this LoadableViewModel to the load helper
                // together with the request.
                var result = await Utilities.Load.Post(ToUpdateNicknameRequest()).WithOptions(Utilities.Load.ProxyOptions.EnabledLoadableProperty(this)).Call(_transferService.UpdateNickname);

                // A failed post records nothing, but control still reaches the close below.
                if (result.IsSuccess)
                {
                    var analyticsEntries = new Dictionary<string, string>
                    {
                        ["Transfer"] = "Nickname Changed",
                    };

                    _analyticsService.SendEvent("State", "Change", null, analyticsEntries);
                    // The repository hears of the new nickname only after the server reports
                    // success.
                    _transferAccountsRepository.NotifyNicknameChanged(_payeeId, Value);
                }
            }
            else
            {
                AddTransferAccountContainer.Current.Nickname = Value;
            }

            // Reached from both branches, including after a failed post.
            await _navigationService.Close(this);
        }

        /// <summary>
        /// Sets Value from the parameters, so the field opens showing the given nickname.
        /// </summary>
        public void Prepare(TransferAccountNicknameParameters parameter)
        {
            _payeeId = parameter.PayeeId;

            Value = parameter.Nickname;

            _initialNickname = parameter.Nickname;
        }
    }
}
