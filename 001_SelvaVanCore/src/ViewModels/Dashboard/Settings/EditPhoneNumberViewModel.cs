/*
 * Lets the user edit a phone number handed in as an ObjectParameter<PhoneInfo> and submit it
 * through the settings service. Prepare stores the PhoneInfo, seeds Value from it and builds the
 * complete command. Each later Value set copies the text into that PhoneInfo and enables the
 * command only for non-blank input. UpdatePhoneNumber posts a request wrapping PhoneInfo. On
 * success it sends an analytics event, publishes PersonalInfoUpdatedMessage and closes this view
 * model.
 */
namespace SelvaVan.Core.ViewModels.Dashboard.Settings
{
    #region NameSpaces
    using System.Threading.Tasks;
    using MvvmCross.Plugins.Messenger;
    using MvvmCross.Platform;
    using SelvaVan.Core.Models.API.Settings;
    using static SelvaVan.Core.Constants.PhoneTypes;
    using static SelvaVan.Core.Constants.FormStrings;
    using static SelvaVan.Core.Services.StringServices;
    using static SelvaVan.Core.ViewModels.Dialogs.LogoutDialogViewModel;
    using SelvaVan.Core.Services.API.Settings;
    using SelvaVan.Core.Extensions;
    using SelvaVan.Core.Utilities;
    using SelvaVan.Core.Models.API;
    #endregion

    #region Class

    public class EditPhoneNumberViewModel : LoadableViewModel, IFieldEntryViewModel<string>, IFormViewModel, MvvmCross.Core.ViewModels.IMvxViewModel<ObjectParameter<PhoneInfo>>
    {
        public override string HelpKey => nameof(EditPhoneVM);
        AsyncUserCommand completeUserCommand;
        public AsyncUserCommand CompleteUserCommand
        {
            get { return completeUserCommand; }
            set { SetProperty(ref completeUserCommand, value); }
        }

        public string Header => LocalizedString(nameof(EnterPhoneNumber));

        /// <summary>
        /// Unlike Header and Subheader, this returns the NoSpecialCharacters constant directly
        /// rather than passing it through LocalizedString.
        /// </summary>
        public string Hint => NoSpecialCharacters;

        public string Subheader => LocalizedString(nameof(NewPhoneNumber));

        string value;
        public string Value
        {
            get { return value; }
            set
            {
                SetProperty(ref this.value, value);

                // PhoneInfo is null until Prepare runs. Later sets update the object that
                // UpdatePhoneNumber sends.
                if (PhoneInfo != null)
                    PhoneInfo.PhoneNumber = value;


                // A value of "   " disables the command, while "555 0100" enables it.
                if (CompleteUserCommand != null)
                    CompleteUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
            }
        }

        #region Globals

        /// <summary>
        /// Resolved when the object is constructed, so IMvxMessenger must be registered in the
        /// container before then.
        /// </summary>
        readonly IMvxMessenger messenger = Mvx.Resolve<IMvxMessenger>();
        ISettingsService settingsService;
        /// <summary>
        /// Set only in Prepare; it is the object that Value edits and UpdatePhoneNumber sends.
        /// </summary>
        PhoneInfo PhoneInfo;

        public EditPhoneNumberViewModel(ISettingsService service)
        {
            settingsService = service;
            Title = LocalizedString(nameof(EditPhoneNumberHeader));
        }

        #endregion

        #region Init

        public void Prepare(ObjectParameter<PhoneInfo> parameter)
        {
            PhoneInfo = parameter.Object;
            // This runs before the command exists, so the seeded number does not set Enabled.
            Value = PhoneInfo.PhoneNumber;
            CompleteUserCommand = new AsyncUserCommand(UpdatePhoneNumber,
                                    LocalizedString(nameof(CompleteButton)), false, false);

        }

        #endregion

        #region Methods

        public async Task UpdatePhoneNumber()
        {
            // If the first item of the HasBlacklist result is true, the method returns without
            // posting or closing.
            if (this.HasBlacklist().Item1) return;
            var response = await Load.Post(new Models.API.Settings.UpdatePhoneNumber.Request(PhoneInfo))
                                     .WithOptions(Load.ProxyOptions.EnabledLoadableProperty(this))
                                     .Call(settingsService.UpdatePhoneNumber);

            // On error the method stops here, skipping analytics, the message and Close.
            if (response.IsError)
                return;

            _analyticsService.SendEvent(Constants.AnalyticsKeys.MyInfoCategory, Constants.AnalyticsKeys.UpdatePhoneAction);

            messenger.Publish(new PersonalInfoUpdatedMessage(this));

            await _navigationService.Close(this);
        }
        #endregion
    }
    #endregion
}
