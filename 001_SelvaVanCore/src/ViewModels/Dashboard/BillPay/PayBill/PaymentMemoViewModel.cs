/*
 * View model for editing a bill payment's memo, capped at 37 characters. Initialize loads the
 * current memo from the shared PaymentContainer.Current. Each change to Value recomputes a hint
 * showing how many characters remain. The complete command saves Value back to that container and
 * closes the view, unless HasBlacklist reports a match.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Constants;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.PayBill
{
    [Analytics("Bill Pay - Memo", "Bill Pay")]
	public class PaymentMemoViewModel : LoadableViewModel, IFormViewModel, ICharacterLimitFieldEntryViewModel<string>
    {
        public static readonly int UNLIMITED = -1;

        public override string HelpKey => HelpStrings.PAYMENT_MEMO;

        public PaymentMemoViewModel()
        {
            Title = StringServices.LocalizedString("PaymentMemoHeader");
            CompleteUserCommand = new AsyncUserCommand(OnComplete, StringServices.LocalizedString("SavePaymentMemo"));
        }

        #region IFormViewModel

        public string Header => StringServices.LocalizedString("PaymentMemoHeader");
        public string Subheader => StringServices.LocalizedString("PaymentMemoSubheader");

        public override async Task Initialize()
        {
            await base.Initialize();
            // Starts the hint at the full limit. Assigning Value on the next line rewrites the
            // hint only if the stored memo differs from the current value.
            Hint = string.Format($"{CharacterLimit} {FormStrings.PluralCharactersRemainingHintText}");
			Value = PaymentContainer.Current.Memo;
        }

        private string _hint;
        public string Hint
        {
            get
            {
                return _hint;
            }
            set
            {
                SetProperty(ref _hint, value);
            }
        }

        private string _value;
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                var changed = SetProperty(ref _value, value);
                if (changed)
                {
                    // A null value counts as length 0. For example, a 35-character memo gives 37 -
                    // 35 = 2 and the plural text, and 36 characters gives 1 and the singular text.
                    // Text longer than 37 gives a negative count with the plural text.
                    var charsLeft = CharacterLimit - (value?.Length ?? 0);
                    Hint = string.Format($"{charsLeft} {(charsLeft == 1 ? FormStrings.SingularCharactersRemainingHintText : FormStrings.PluralCharactersRemainingHintText)}");
                }
            }
        }

        private AsyncUserCommand _completeUserCommand;
        public AsyncUserCommand CompleteUserCommand
        {
            get
            {
                return _completeUserCommand;
            }
            set
            {
                SetProperty(ref _completeUserCommand, value);
            }
        }

        public int CharacterLimit => 37;

        #endregion

        private async Task OnComplete()
        {
            // When Item1 of the returned tuple is true, the memo is not saved and the view stays
            // open.
            var hasBlacklist = this.HasBlacklist();
            if (hasBlacklist.Item1)
            {
                return;
            }

            // The memo reaches the shared container only after the check passes, and the view
            // closes after that.
            PaymentContainer.Current.Memo = Value;

            await Close();
        }
    }
}
