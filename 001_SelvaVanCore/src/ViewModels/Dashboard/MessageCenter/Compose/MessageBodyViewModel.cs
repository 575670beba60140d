/*
 * This is the last step of the compose-message workflow. It holds the body text and updates a
 * remaining-characters hint on each edit. On Next it posts the body, with a device footer from
 * MessageCenterUtil.AddFootprint, together with the subject and category that Prepare stored. On
 * success it publishes a sent message, navigates to a success screen and then sends a presentation
 * hint that finishes the workflow. A failed result only sends an analytics event, and a thrown
 * exception shows an alert.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Core.Constants;
    using Core.Models.API.SecureMessaging.ComposeMessage;
    using ComposeMessage = SelvaVan.Core.Models.API.SecureMessaging.ComposeMessage;
    using Core.Services;
    using Core.Services.API.SecureMessages;
    using Core.Utilities;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform;
    using MvvmCross.Plugins.Messenger;
    using static Core.Constants.FormStrings;

    [Analytics("Secure Message Text", "Message Center")]
    public class MessageBodyViewModel
        : WorkflowViewModel, ILoadable, ICharacterLimitFieldEntryViewModel<string>, INoCharacterFilter, IMvxViewModel<MessageComposeParameters>
    {
        private readonly ISecureMessagesService _secureMessagesService;
        private readonly IMvxMessenger _messengerService;

        public override string HelpKey => HelpKeys.MessageBody;

        private MessageComposeParameters _parameters;
        private string _hint;
        /// <summary>
        /// Backing field for Value; assigning it directly bypasses the change notification, the
        /// Send button state and the hint refresh that the setter performs.
        /// </summary>
        public string _Value;
        private bool _isLoading;

        public MessageBodyViewModel(ISecureMessagesService secureMessagesService, IMvxMessenger messenger)
        {
            _secureMessagesService = secureMessagesService;

            Subheader = StringServices.LocalizedString(Strings.SubheaderText);
            Header = StringServices.LocalizedString(Strings.HeaderText);
            CompleteUserCommand.Title = StringServices.LocalizedString(Strings.SendButtonText);
            _messengerService = messenger;
            InitialProgress = 37;
            Title = StringServices.LocalizedString("MessageCompose_Body_label");
            // Going through the setter matters here: null to empty counts as a change, so Send
            // starts disabled and the hint reads 2000 remaining.
            Value = string.Empty;
        }

        public void Prepare(MessageComposeParameters parameter)
        {
            _parameters = parameter;
        }

        #region IFieldEntryViewModel implementation

        public string Placeholder => StringServices.LocalizedString(Strings.PlaceholderText);

        public string Hint
        {
            get { return _hint; }
            set { SetProperty(ref _hint, value, "Hint"); }
        }

        public string Value
        {
            get { return _Value; }
            set
            {
                // SetProperty returns true only when the new value differs, so the button and hint
                // are recomputed only on real edits.
                var changed = SetProperty(ref _Value, value, "Value");

                if (changed)
                {
                    CompleteUserCommand.Enabled = string.IsNullOrEmpty(_Value) == false;

                    // A null value counts as zero characters; for example, 1999 typed characters
                    // leave 1 and pick the singular text, while 1998 leave 2 and pick the plural.
                    var remainingChars = CharacterLimit - (value?.Length ?? 0);
                    Hint = string.Format(HintMessageFormat, remainingChars, remainingChars == 1 ? SingularCharactersRemainingHintText : PluralCharactersRemainingHintText);
                }
            }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value, "IsLoading"); }
        }

        #endregion

        public int CharacterLimit => 2000;

        protected override async Task DoNext()
        {
            try
            {
                Progress = 4;
                // The footer is added only to the request body, so Value and the text on screen
                // stay as typed; subject and category come from the parameters given to Prepare.
                var result = await Load.Post(new ComposeMessage.Request { MessageBody = MessageCenterUtil.AddFootprint(Value), Subject = _parameters.Subject, MessageCategoryType = _parameters.Category.Type })
                        .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                        .Call(_secureMessagesService.ComposeMessage);

                // On a failed result the user stays on this step with the text intact, and only an
                // analytics event carrying the category description is sent.
                if (result.IsSuccess == false)
                {
                    var properties = new Dictionary<string, string> { { AnalyticsKeys.MessageTypeLabel, _parameters.Category.Description } };
                    _analyticsService.SendEvent(AnalyticsKeys.SecureMessageCategory, AnalyticsKeys.CancelLabel, parametersOverride: properties);
                   
                    return;
                }

                // Listeners hear about the sent message before the success screen opens and before
                // the workflow is closed.
                _messengerService.Publish(new SecureMessageSentMessage(this));

                var successParameters = new SuccessParameters(StringServices.LocalizedString(Strings.SuccessMessageText), 4);
                await _navigationService.Navigate<SuccessViewModel, SuccessParameters>(successParameters);

                // GetType() passes the runtime type of this view model as the handler type of the
                // hint.
                ChangePresentation(new FinishMessageWorkflowPresentationHint(GetType()));

                _analyticsService.SendScreenName(Strings.SuccessScreenName, AnalyticsKeys.MessageCenterContentGrouping);
            }
            catch (Exception error)
            {
                SetException(error);
            }
        }

        /// <summary>
        /// Shows an unexpected failure of the send to the member; the typed text stays in place.
        /// </summary>
        private void SetException(Exception error)
        {
            Alert(StringServices.LocalizedString(Strings.GeneralErrorProblemTitle), error.Message);
        }
    }

    public class FinishMessageWorkflowPresentationHint : PresentationHintHandler
    {
        public FinishMessageWorkflowPresentationHint(Type handlerType)
            :base(handlerType)
        {
            
        }
    }

    public class MessageCenterUtil
    {
        /// <summary>
        /// Resolves the platform info service from the Mvx container on each call; for example,
        /// "hi" with version "Build 42" becomes "hi\n\n---\n" + UserAgent + "\n 42\n".
        /// </summary>
        internal static string AddFootprint(string message)
        {
            var platformInfo = Mvx.Resolve<IPlatformInfoService>();
            var footer = new StringBuilder();

            footer.Append(message);
            footer.Append("\n\n");
            footer.Append("---");
            footer.Append("\n");
            footer.Append(platformInfo.UserAgent);
            footer.Append("\n");
            footer.Append(" ");
            // Every occurrence of "Build" is removed before the surrounding whitespace is trimmed.
            footer.Append(platformInfo.Version.Replace("Build", string.Empty).Trim());
            footer.Append("\n");

            return footer.ToString();
        }

        /// <summary>
        /// Collapses each run of line breaks into a single line break, so blank lines are dropped.
        /// </summary>
        internal static string ConvertMultipleNewLinesToSingle(string message)
        {
            // Each run of any mix of CR, LF or CRLF becomes one LF; for example, "a\r\n\r\nb"
            // yields "a\nb".
            return Regex.Replace(message, @"(\r\n|\r|\n)+", "\n");
        }

        /// <summary>
        /// Drops a single quote that opens the text and one that closes it; quotes inside stay.
        /// </summary>
        internal static string RemoveSingleQuoteIfFirstLastCharacter(string message)
        {
            // The two checks run in order on the shortened text; for example, "'hi'" yields "hi",
            // and a lone "'" becomes empty after the first check, so the second finds nothing to
            // remove.
            if (message.StartsWith("'"))
                message = message.Substring(1);
            if (message.EndsWith("'"))
                message = message.Substring(0, message.Length - 1);

            return message;
        }
    }
}
