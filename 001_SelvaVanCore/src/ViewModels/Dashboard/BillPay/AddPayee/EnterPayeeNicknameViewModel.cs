/*
 * Collects a nickname for the payee being added, as a standalone form with its own complete
 * command. It is not a workflow step. Value stores the text with no length check and recomputes a
 * characters-left hint against FormConstants.CharacterLimit. Completing runs a blacklist check
 * and, if it passes, copies the nickname into the shared AddPayeeContainer and closes the view.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;
using System;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.BillPay.AddPayee
{
	public class EnterPayeeNicknameViewModel : BaseViewModel, ICharacterLimitFieldEntryViewModel<string>, IFormViewModel
	{
		/// <summary>
		/// The singular and plural texts are looked up once, when the type is first used. The
		/// format string in Value is looked up again on every change.
		/// </summary>
		private static readonly string CharactersRemainingHintSingular = StringServices.LocalizedString("FormCharactersRemainingHintSingular", Array.Empty<object>());
		private static readonly string CharactersRemainingHintPlural = StringServices.LocalizedString("FormCharactersRemainingHintPlural", Array.Empty<object>());
		private string hint;
		private string nickname;
		private AsyncUserCommand completeUserCommand;

		public override string HelpKey
		{
			get
			{
				return "AddPayeeHelpKey";
			}
		}

		public EnterPayeeNicknameViewModel()
		{
			this.Title = StringServices.LocalizedString("FormNickname", Array.Empty<object>());
			this.CompleteUserCommand = new AsyncUserCommand(new Func<Task>(this.DoCompleteUserCommand), "CompleteUserCommand", true, false);
		}

		public string Header
		{
			get
			{
				return StringServices.LocalizedString("LabelNicknameHeader", Array.Empty<object>());
			}
		}

		public string Subheader
		{
			get
			{
				return string.Empty;
			}
		}

		public AsyncUserCommand CompleteUserCommand
		{
			get
			{
				return this.completeUserCommand;
			}
			set
			{
				this.SetProperty<AsyncUserCommand>(ref this.completeUserCommand, value, "CompleteUserCommand");
			}
		}

		public string Value
		{
			get
			{
				return this.nickname;
			}
			set
			{
				this.SetProperty<string>(ref this.nickname, value, "Value");
				// Nothing enforces the limit, so text longer than CharacterLimit yields a negative
				// count; two characters over gives -2 with the plural text.
				int charactersLeft = this.CharacterLimit - ((value == null) ? 0 : value.Length);
				this.Hint = string.Format(StringServices.LocalizedString("FormCharactersRemainingHintFormat", Array.Empty<object>()), charactersLeft, (charactersLeft == 1) ? EnterPayeeNicknameViewModel.CharactersRemainingHintSingular : EnterPayeeNicknameViewModel.CharactersRemainingHintPlural);
			}
		}

		public string Hint
		{
			get
			{
				return this.hint;
			}
			set
			{
				this.SetProperty<string>(ref this.hint, value, "Hint");
			}
		}

		public int CharacterLimit
		{
			get
			{
				return FormConstants.CharacterLimit;
			}
		}

		private async Task DoCompleteUserCommand()
		{
			// When HasBlacklist's first item is true, the nickname is not saved and the view stays
			// open.
			if (!(this.HasBlacklist().Item1))
			{
				// Reads the backing field, which holds whatever Value last received.
				AddPayeeContainer.Current.Nickname = this.nickname;
				await this.Close();
			}
		}
	}
}
