/*
 * Subject step of composing a secure message. Value holds the typed subject, enables Next when it
 * is non-empty and rewrites a characters-remaining hint on every set. Prepare must store the
 * compose parameters before Next runs, because DoNext reads their category when it passes the
 * subject on to the body step.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using SelvaVan.Core.ViewModels.Dialogs;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose
{
    using Constants;
    using Services;
    using Services.API.SecureMessages;

    [Analytics("Secure Message Subject", "Message Center")]
    public class MessageSubjectViewModel
        : WorkflowViewModel
        , ICharacterLimitFieldEntryViewModel<string>
        , INoCharacterFilter
        , IMvxViewModel<MessageComposeParameters>
    {
        public override string HelpKey => nameof(MessageSubjectViewModel);

        public string Placeholder => StringServices.LocalizedString("Subject");

        public string Hint
        {
            get { return this._Hint; }
            set { this.SetProperty(ref this._Hint, value); }
        }
        public string _Hint;

        public string Value
        {
            get { return this._Value; }
            set
            {
                if (this.SetProperty(ref this._Value, value)) this.CompleteUserCommand.Enabled = string.IsNullOrEmpty(this._Value) == false;
                // This counts against the 90-character limit without clamping. A 5-character
                // subject gives 85 with the plural text, 89 characters give 1 with the singular
                // text, and 92 characters would give -2.
                int remaining = this.CharacterLimit - (value != null ? value.Length : 0);
                this.Hint = $"{remaining} {(remaining == 1 ? FormStrings.SingularCharactersRemainingHintText : FormStrings.PluralCharactersRemainingHintText)}";
            }
        }
        public string _Value;

        public int CharacterLimit => 90;

        public MessageSubjectViewModel()
        {
            // Setting an empty string instead of leaving null runs the setter, so the hint starts
            // at 90 remaining and Next starts disabled.
            this.Value = "";
            this.Header = StringServices.LocalizedString("New Message");
            this.Subheader = StringServices.LocalizedString("Enter a subject for your message. Tap the Next button to continue");
            this.InitialProgress = 9;
            this.Title = StringServices.LocalizedString("FormTitle");
        }

        public void Prepare(MessageComposeParameters parameter)
        {
            this.composeParameters = parameter;
        }
        private MessageComposeParameters composeParameters;

        public override void Resume()
        {
            base.Resume();
            // Returning to this step resets the progress bar after the base resume logic runs.
            this.Progress = 9;
        }

        protected override async Task DoNext()
        {
            // clear the spinner icon before navigating forward so we don't have a spinner icon in our backstack
            this.Progress = 9;
            await this.NavigateTo<MessageBodyViewModel, MessageComposeParameters>(new MessageComposeParameters(Value, null, this.composeParameters.Category), null);
        }
    }

    /// <summary>
    /// The message carries only the sender, so subscribers learn that a message was sent but not
    /// which one.
    /// </summary>
    public class SecureMessageSentMessage : MvxMessage
    {
        public SecureMessageSentMessage(object sender) : base(sender) {}
    }

}
