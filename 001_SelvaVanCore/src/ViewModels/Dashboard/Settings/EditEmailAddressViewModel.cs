/*
 * Lets the user edit an email address handed in as an ObjectParameter<EmailInfo> and submit it
 * through the settings service. Prepare stores the EmailInfo, seeds Value from it and builds the
 * complete command. Each later Value set writes through to that same EmailInfo and enables the
 * command only for non-blank text. Complete posts an update request wrapping EmailInfo. On success
 * it sends an analytics event, publishes PersonalInfoUpdatedMessage and closes this view model.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    #region NameSpaces
    using MvvmCross.Plugins.Messenger;
    using System.Threading.Tasks;
    using MvvmCross.Platform;
    using SelvaVan.Core.Models.API.Settings;
    using static SelvaVan.Core.Constants.EmailTypes;
    using static SelvaVan.Core.Services.StringServices;
    using static SelvaVan.Core.ViewModels.Dialogs.LogoutDialogViewModel;
    using SelvaVan.Core.Services.API.Settings;
    using SelvaVan.Core.Extensions;
    using SelvaVan.Core.Models.API;
    using SelvaVan.Core.ViewModels.Dialogs;
    using SelvaVan.Core.Utilities;
    #endregion

    #region Class

    public class EditEmailAddressViewModel : LoadableViewModel, IFieldEntryViewModel<string>, IFormViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<ObjectParameter<EmailInfo>>
    {
        #region Globals

        /// <summary>
        /// Resolved from the MvvmCross container when the object is constructed, so IMvxMessenger
        /// must already be registered by then.
        /// </summary>
        readonly IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
        ISettingsService settingsService;
        /// <summary>
        /// Assigned only in Prepare; Value edits this same object and Complete posts it.
        /// </summary>
        EmailInfo EmailInfo;
        #endregion

        #region Constructors

        public EditEmailAddressViewModel(ISettingsService settings)
        {
            settingsService = settings;
            Title = LocalizedString(nameof(EditEmailAddressHeader));
        }

        public void Prepare(ObjectParameter<EmailInfo> param)
        {
            // Prepare must run before Value is set from the UI, or edits will not reach EmailInfo and
            // Complete will post a null request object.
            EmailInfo = param.Object;

            // On the first Prepare CompleteUserCommand is still null, so this set fills the field
            // without touching the command's Enabled state.
            Value = EmailInfo.EmailAddress;

            CompleteUserCommand = new AsyncUserCommand(Complete, LocalizedString(nameof(CompleteButton)), false, false);
        }

        #endregion

        public override string HelpKey => nameof(EditEmailAddressVM);

        AsyncUserCommand completeUserCommand;
        public AsyncUserCommand CompleteUserCommand
        {
            get { return completeUserCommand; }
            set { SetProperty(ref completeUserCommand, value); }
        }

        public string Header => LocalizedString(nameof(EnterNickname));

        public string Hint => LocalizedString(nameof(PrimaryEmail));

        public string Subheader => LocalizedString(nameof(TypeInEmail));

        string value;
        public string Value
        {
            get { return value; }
            set
            {
                SetProperty(ref this.value, value);

                // EmailInfo is null during any set before Prepare. The check keeps early bindings
                // from throwing.
                if (EmailInfo != null)
                    EmailInfo.EmailAddress = value;

                if (CompleteUserCommand != null)
                    CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
            }
        }

        public async Task Complete()
        {
            // When the first item of the HasBlacklist result is true, nothing is posted and the
            // view stays open.
            if (this.HasBlacklist().Item1) return;

            var response = await Load.Post(new Models.API.Settings.UpdateEmail.Request(EmailInfo))
                                      .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                      .Call(settingsService.UpdateEmail);

            // An error response returns before analytics, the message and Close, so the view stays
            // open with the edited address.
            if (response.IsError)
                return;

            _analyticsService.SendEvent(Constants.AnalyticsKeys.MyInfoCategory, Constants.AnalyticsKeys.UpdateEmailAction);

            // Published only after a successful post, so subscribers are told only about an
            // accepted change.
            messenger.Publish(new PersonalInfoUpdatedMessage(this));

            await _navigationService.Close(this);
        }
    }
    #endregion
}
