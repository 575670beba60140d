#nullable disable
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SelvaVan.Core.Models.API;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Account;
using SelvaVan.Core.Services.Platform;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.Extensions;
using MvvmCross.Core.ViewModels;
using static SelvaVan.Core.Services.StringServices;

namespace SelvaVan.Core.ViewModels.Dashboard.Accounts
{
    public class EditNicknameViewModel : LoadableViewModel, IFormViewModel, ICharacterLimitFieldEntryViewModel<string>, IMvxViewModel<EditNicknameParameters>
    {
        /// <summary>
        /// Wraps the AccountAPI call which updates the nickname of an account on the server.
        /// </summary>
        private readonly IAccountService _accountService;

        /// <summary>
        /// Manager for the local repository of account.
        /// </summary>
        private readonly IAccountsRepository _accountsRepo;

        /// <summary>
        /// Service for creating Toast Messages
        /// </summary>
        private readonly IToastService _toastService;

        /// <summary>
        /// Account number for notifying that we changed the nickname of an account
        /// </summary>
        private string PrefixedID { get; set; }

        /// <summary>
        /// Prefixed account number for UpdateNickname API call
        /// </summary>
        private string AccountID { get; set; }

        public override string HelpKey => "Help_add_nickname";

        private string _prevScreenName;

        private const string BasePageViewName = SelvaVan.Core.Constants.AnalyticsKeys.AccountEditNicknameScreenName;

        /// <summary>
        /// Characters not allowed in DataLocker
        /// </summary>
        public readonly char[] DisallowedCharacters = { '}' };

        #region Localized strings

        private static readonly string SHOW_COUNTER = LocalizedString("AddCharactersToRun");
        private static readonly string HIDE_COUNTER = LocalizedString("InputConditions");
        #endregion

        private string _header;
        /// <summary>
        /// Header of the page
        /// </summary>
        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }


        private string _subheader;
        /// <summary>
        /// Subheader of page directly under Header
        /// </summary>
        public string Subheader
        {
            get => _subheader;
            set => SetProperty(ref _subheader, value);
        }

        /// <summary>
        /// Implementation of IFormViewModel to tell the View where to hookup the submit button to the ViewModel.
        /// In this case it updates the nickname of an account
        /// </summary>
        public AsyncUserCommand CompleteUserCommand { get => UpdateNicknameUserCommand; set => UpdateNicknameUserCommand = value; }

        private string _currentNicknameText;
        /// <summary>
        /// NickName the user wants to change to
        /// </summary>
        public string CurrentNicknameText
        {
            get => _currentNicknameText;
            set
            {
                SetProperty(ref _currentNicknameText, value);
                // Save is enabled only while the text has a non-whitespace character, so a blank
                // or spaces-only nickname cannot be submitted.
                UpdateNicknameUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
                // A null value counts as zero characters. With the limit of 19, "Savings" (7
                // characters) leaves 12. Nothing here clamps the result, so longer text gives a
                // negative count.
                var remaining = CharacterLimit - (value?.Length ?? 0);
                // Produces text like "(12) ...". Exactly 1 remaining picks the other localized
                // suffix.
                Hint = $"({remaining}) {(remaining == 1 ? HIDE_COUNTER : SHOW_COUNTER)}";
            }
        }

        public string Value { get => CurrentNicknameText; set => CurrentNicknameText = value; }

        private string _hint;
        /// <summary>
        /// A Hint for the CurrentNicknameText providing information about the amount of characters the user can enter
        /// </summary>
        public string Hint { get => _hint; set => SetProperty(ref _hint, value); }

        /// <summary>
        /// The maximum amount of characters a DataLocker account name can contain.
        /// </summary>
        public int CharacterLimit => 19;

        private AsyncUserCommand _updateNicknameUserCommand = AsyncUserCommand.Default;
        /// <summary>
        /// Action for updating nickname for given account.
        /// </summary>
        public AsyncUserCommand UpdateNicknameUserCommand { get => _updateNicknameUserCommand; set => SetProperty(ref _updateNicknameUserCommand, value); }

        public EditNicknameViewModel(IAccountService accountService, IAccountsRepository accountsRepo, IToastService toastService)
        {
            _accountService = accountService;
            _accountsRepo = accountsRepo;
            Header = LocalizedString("AddNickname");
            Subheader = LocalizedString("IpAddOptionalNicknameToYourAccount");

            // Save starts disabled and is enabled once a non-blank nickname is assigned.
            UpdateNicknameUserCommand = new AsyncUserCommand(UpdateNickname, LocalizedString("Save"), false, false);
            _toastService = toastService;
        }

        public override void Resume()
        {
            base.Resume();
            _analyticsService.SendScreenName(BasePageViewName, _prevScreenName);
        }

        /// <summary>
        /// Receives the starting value of the editable nickname property, along with the PrefixedID and AccountID
        /// for Updating the Nickname on the server and notifying the repository that a change occured.
        /// </summary>
        /// <param name="parameter"></param>
        public void Prepare(EditNicknameParameters parameter)
        {
            // Assigning through Value runs the CurrentNicknameText setter, so the counter hint and
            // Save state reflect the starting nickname.
            Value = parameter.Nickname;
            PrefixedID = parameter.AccountID;
            AccountID = parameter.PrefixedID;
            Title = Value + " : " + AccountID + " (" + BasePageViewName + ")";
            // A null product name becomes an empty string, so the Replace call after a successful
            // save always has a string to work on.
            _prevScreenName = parameter.ProductName == null ? "" : parameter.ProductName;
            _analyticsService.SendScreenName(BasePageViewName, _prevScreenName);
        }

        /// <summary>
        /// Calls the server to update the nickname for a given account then closes the view
        /// </summary>
        /// <returns></returns>
        private async Task UpdateNickname()
        {
            // The request is sent only when the first item of HasBlacklist is false. Otherwise
            // nothing is sent and the command state is left as it was.
            if (!this.HasBlacklist().Item1)
            {
                // Disabling Save before the await stops repeated taps from sending duplicate
                // requests.
                UpdateNicknameUserCommand.Enabled = false;
                var response = await Load.Get().WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this)).
                    Call<string,string, BaseAPIRequest,SelvaVan.Core.Models.API.NickName.Response>(_accountService.UpdateNickName, AccountID, CurrentNicknameText, BaseAPIRequest.Empty);
                // Both the call and the response's Info flag must succeed. Any other outcome
                // re-enables Save so the user can retry.
                if (response.IsSuccess && response.Value.Info)
                {
                    var dict = new Dictionary<string, string> { { "NickName: ", _prevScreenName.Replace(Environment.NewLine, string.Empty) + "\n" } };
                    _analyticsService.SendEvent("Click", "Nickname", null, dict);
                    // The local account list is updated only after the server has confirmed the
                    // change.
                    _accountsRepo.NotifyNicknameChanged(PrefixedID, CurrentNicknameText);
                    // The toast is deferred until this view model resumes, not shown before Close.
                    RegisterOnResumeAction(() =>
                    {
                        _toastService.ShowToast(LocalizedString("NicknameSaved"));
                    });
                    await Close();
                }
                else
                {
                    UpdateNicknameUserCommand.Enabled = true;
                }
            }
        }
    }
}
