/*
 * Edits a free-text comment for a travel notification that is stored on the shared
 * TravelNotificationsContainer.Current. The constructor loads any saved comment into Value,
 * treating the FormStrings.Optional placeholder as empty, and builds the hint from the
 * 500-character limit. The complete command writes Value back to the container and closes this
 * view model unless the HasBlacklist check stops it first.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement.TravelNotifications
{
	[Analytics("Travel Notifications - Comments", "Travel Notifications")]
	public class TravelCommentsViewModel : BaseViewModel, IFormViewModel, ICharacterLimitFieldEntryViewModel<string>
	{
		private const int characterLimit = 500;
		private const string hintTemplateKey = "CharactersRemainingTemplate";
		/// <summary>
		/// Static, so the template is looked up once for the type rather than once per instance.
		/// </summary>
		private static readonly string hintTemplate = StringServices.LocalizedString(hintTemplateKey);

		public int CharacterLimit => characterLimit;

		#region Properties

		public override string HelpKey => "viewcode.travel.comments";

		private string _header;
		public string Header
		{
			get { return _header; }
			set { SetProperty(ref _header, value); }
		}

		private string _subheader;
		public string Subheader
		{
			get { return _subheader; }
			set { SetProperty(ref _subheader, value); }
		}

		private AsyncUserCommand _completeUserCommand;
		public AsyncUserCommand CompleteUserCommand
		{
			get { return _completeUserCommand; }
			set { SetProperty(ref _completeUserCommand, value); }
		}

		private string _hint;
		public string Hint
		{
			get { return _hint; }
			set { SetProperty(ref _hint, value); }
		}

		private string _value;
		public string Value { get => _value; set => SetProperty(ref _value, value); }
		#endregion

		public TravelCommentsViewModel()
		{
			Title = StringServices.LocalizedString("travel.title");

			Header = StringServices.LocalizedString("travel.comments.header");

			Subheader = StringServices.LocalizedString("travel.comments.subheader");

			CompleteUserCommand = new AsyncUserCommand(async () =>
			{
				// When the first item of the HasBlacklist result is true, nothing is saved and the
				// view stays open.
				if (this.HasBlacklist().Item1)
					return;
				
				TravelNotificationsContainer.Current.Comments = this.Value;
				await _navigationService.Close(this);
			},
				StringServices.LocalizedString("travel.administration.comments.done.menuItem"),
				true);

			// Set on the field, skipping SetProperty; a stored placeholder becomes an empty string
			// so it is not edited as text.
			_value = TravelNotificationsContainer.Current.Comments == FormStrings.Optional ? string.Empty : TravelNotificationsContainer.Current.Comments;

			// Both template arguments receive the limit, 500 and 500.
			Hint = string.Format(hintTemplate, this.CharacterLimit, this.CharacterLimit);

		}
	}
}
