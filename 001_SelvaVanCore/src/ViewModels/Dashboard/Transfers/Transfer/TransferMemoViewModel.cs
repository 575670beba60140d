/*
 * Lets the user edit the memo of the transfer held in TransferContainer.Current and writes it back
 * when done. The constructor loads the existing memo, showing it blank when it equals
 * FormStrings.Optional. Any assignment to Value enables the completion command. Running that
 * command stops if HasBlacklist reports a hit; otherwise it stores the memo and closes the view.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Transfers.Transfer
{
    using Core.Services;
    using Core.ViewModels;
    using MvvmCross.Core.ViewModels;
    using System.Threading.Tasks;
    using Constants;
    using Services;
    using Extensions;


    [Analytics("Transfer - Memo", "Transfer")]
    public class TransferMemoViewModel : BaseViewModel, IFormViewModel, IBaseViewModel, IMvxViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        private const int CHARACTER_LIMIT = 80;

        private static readonly string Info_CharacterLimit = StringServices.LocalizedString("Character Limit", new object[0]);
        private string _Header;
        private string _Hint;
        private string _Subheader;
        private AsyncUserCommand _CompleteUserCommand;
        private string _Value;

        public TransferMemoViewModel()
        {
            Title = StringServices.LocalizedString("Transfer Memo", new object[0]);
            Header = StringServices.LocalizedString("Add Memo", new object[0]);
            CompleteUserCommand = new AsyncUserCommand(DoneClicked, StringServices.LocalizedString("Done", new object[0]), false, false);
            Subheader = StringServices.LocalizedString("(Optional)", new object[0]);
            // Writing the backing field instead of Value skips the setter, so loading the memo
            // neither raises a change notification nor enables the completion command.
            _Value = TransferContainer.Current.Memo == FormStrings.Optional ? string.Empty : TransferContainer.Current.Memo;
            // With a limit of 80, this produces "80 " followed by the localized "Character Limit"
            // text.
            Hint = string.Format("{0} {1}", CharacterLimit, Info_CharacterLimit);
        }

        public int CharacterLimit
        {
            get { return CHARACTER_LIMIT; }
        }

        public string Header
        {
            get { return _Header; }
            set { SetProperty(ref _Header, value, "Header"); }
        }

        public string Subheader
        {
            get { return _Subheader; }
            set { SetProperty(ref _Subheader, value, "Subheader"); }
        }

        public AsyncUserCommand CompleteUserCommand
        {
            get { return _CompleteUserCommand; }
            set { SetProperty(ref _CompleteUserCommand, value, "CompleteUserCommand"); }
        }

        public string Hint
        {
            get { return _Hint; }
            set { SetProperty(ref _Hint, value, "Hint"); }
        }

        public string Value
        {
            get { return _Value; }
            // Any assignment enables the command, even one with the same text or an empty string.
            set { SetProperty(ref _Value, value, "Value"); CompleteUserCommand.Enabled = true; }
        }

        public override string HelpKey
        {
            get
            {
                return "HAmemo";
            }
        }

        private async Task DoneClicked()
        {
            // When Item1 is true, the memo is left unchanged and the view stays open.
            if (this.HasBlacklist().Item1)
                return;

            // An empty memo is stored as an empty string, not turned back into
            // FormStrings.Optional.
            TransferContainer.Current.Memo = Value;
            await _navigationService.Close(this);
        }
    }
}
