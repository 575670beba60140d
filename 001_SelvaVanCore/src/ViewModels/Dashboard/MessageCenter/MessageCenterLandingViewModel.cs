using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SelvaVan.Core.Extensions;
using SelvaVan.Core.Models.API.Settings.PersonalData;
using SelvaVan.Core.Services;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Dashboard.Accounts;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;
using SelvaVan.Core.ViewModels.Table;
using Conditions;

namespace SelvaVan.Core.ViewModels.Dashboard.MessageCenter {
    [Analytics("Message Center", "Message Center")]
    public class MessageCenterLandingViewModel : LandingViewModel, ILoadableViewModel, IMvxViewModel<MessageCenterLandingParameters> {

        #region - Private Fields -

        private readonly ISecureMessagesRepository _repository;
        private readonly ISettingsRepository _settingsRepository;
        private readonly IMvxMessenger _messenger;

        private readonly MvxSubscriptionToken _threadUpdatedToken;
        private readonly MvxSubscriptionToken _messageSentToken;
        private ObservableCollection<SectionViewModel<ThreadViewModel>> _sections = new ObservableCollection<SectionViewModel<ThreadViewModel>>();
        private string _firstName = string.Empty;
        private string _initials = string.Empty;
        private string _noMessagesTitle;
        private string _noMessagesSubtitle;

        #endregion

        #region - Commands -

        /// <summary>
        /// A new command instance is created every time this property is read.
        /// </summary>
        public ICommand ThreadSelectedCommand
            => new MvxAsyncCommand<ThreadViewModel>(DoMessageThreadSelected, allowConcurrentExecutions: false);

        #endregion

        #region - Events -

        public delegate void MessageUpdateDoneEvent(object sender, EventArgs args);

        public event MessageUpdateDoneEvent MessageUpdateDone;

        #endregion

        #region - Protected Methods -

        protected void OnMessageUpdateDone() {
            MessageUpdateDone?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region - Properties -

        public override string HelpKey => "Secure_Message_Center";

        public ObservableCollection<SectionViewModel<ThreadViewModel>> Sections {
            get { return _sections; }
            set { SetProperty(ref _sections, value); }
        }

        public string MessageDeletedText
            => StringServices.LocalizedString("Message_Deleted");

        public string UndoDeletionText
            => StringServices.LocalizedString("Undo");

        public string FirstName {
            get { return _firstName; }
            set {
                SetProperty(ref _firstName, value, "FirstName");
                // The header is rebuilt on every set, so "Welcome" is followed by the new name, or
                // by an empty name if value is empty.
                Header = StringServices.LocalizedString("Welcome") + " " + value;
            }
        }

        public string Initials {
            get { return _initials; }
            set { SetProperty(ref _initials, value); }
        }

        public string NoMessagesTitle {
            get { return _noMessagesTitle; }
            set { SetProperty(ref _noMessagesTitle, value, nameof(NoMessagesTitle)); }
        }

        public string NoMessagesSubtitle {
            get { return _noMessagesSubtitle; }
            set { SetProperty(ref _noMessagesSubtitle, value); }
        }

        public IMvxAsyncCommand CloseCommand { get; private set; }

        #endregion

        #region - Constructor -

        public MessageCenterLandingViewModel(ISecureMessagesRepository repository, ISettingsRepository settingsRepository, IMvxMessenger messenger) {
            _repository = repository;

            Header = StringServices.LocalizedString("Message_Header");
            // The tokens are kept in fields because the messenger holds subscriptions weakly by
            // default, and a token that gets collected stops the callback.
            _threadUpdatedToken = messenger.Subscribe<SecureMessagesRepository.ThreadsUpdatedMessage>(OnMessageUpdated);
            Title = StringServices.LocalizedString("Messages");
            // With concurrent executions disabled, repeated taps cannot start several compose
            // navigations at once.
            PrimaryUserCommand = new AsyncUserCommand(SendAMessage, StringServices.LocalizedString("Send_A_Message"), enabled: true);

            _settingsRepository = settingsRepository;
            _messenger = messenger;
            _messageSentToken = messenger.Subscribe<SecureMessageSentMessage>(OnMessageSent);
            Image = Image.DefaultMessageCenter;
            SubHeader = StringServices.LocalizedString("Message_Tip");
        }

        #endregion

        #region - Public Mehods -

        public void Prepare(MessageCenterLandingParameters parameter)
        {
            CloseCommand = parameter.CloseCommand;
        }

        /// <summary>
        /// Clears Selected on every thread in every section so that only the opened thread ends up
        /// highlighted.
        /// </summary>
        public async Task DoMessageThreadSelected(ThreadViewModel model) {
            foreach (var group in Sections.SelectMany(s => s.Items)) {
                group.Selected = false;
            }

            model.Selected = true;

            var parameters = new MessageCenterDetailParameters(
                initials: Initials,
                thread: model);


            await _navigationService.Navigate<MessageCenterDetailViewModel, MessageCenterDetailParameters>(parameters);


            // Messages are marked read only after navigation returns, and only when the thread has
            // unread messages.
            if (model.ContainsUnread)
                _repository.MarkMessagesAsRead(model);
        }

        public override async Task Initialize() {
            await base.Initialize();

            IsLoading = true;

            var personalInfo = await Load.Get().Call<bool, Response>(_settingsRepository.FetchPersonalInfo, false);

            if (personalInfo.IsSuccess) {
                FirstName = personalInfo.Value.Info.FirstName;
                // An empty or missing first or last name adds no letter to the initials. If the
                // fetch fails, Initials stays empty and is still passed to RetrieveThreads below.
                var lastName = personalInfo.Value.Info.LastName;
                Initials = $"{(string.IsNullOrEmpty(FirstName) ? string.Empty : FirstName.Substring(0, 1).ToUpper())}{(string.IsNullOrEmpty(lastName) ? string.Empty : lastName.Substring(0, 1).ToUpper())}";
            }

            // Threads are retrieved even when the personal info call fails. The sections are
            // filled later through the ThreadsUpdatedMessage subscription, not by this await.
            await _repository.RetrieveThreads(Initials);

            IsLoading = false;
        }

        public override void Dispose() {
            _threadUpdatedToken.Dispose();
            _messenger.Unsubscribe<SecureMessageSentMessage>(_messageSentToken);
            _messenger.Unsubscribe<SecureMessagesRepository.ThreadsUpdatedMessage>(_threadUpdatedToken);
            _messageSentToken.Dispose();
            base.Dispose();
        }

        public async Task SendAMessage() {
            // Navigate to the Secure Message Category Selection screen
            await _navigationService.Navigate<MessageCategorySelectionViewModel>();
        }

        #endregion

        #region - Private Mehods -

        /// <summary>
        /// This is async void because the messenger callback returns void, so an exception from
        /// RetrieveThreads is not observed by any caller.
        /// </summary>
        private async void OnMessageSent(SecureMessageSentMessage om) {
            await _repository.RetrieveThreads(Initials);

        }

        /// <summary>
        /// Runs on every ThreadsUpdatedMessage, including the ones caused by RetrieveThreads in
        /// Initialize and OnMessageSent, and rebuilds the sections from _repository.Threads each
        /// time.
        /// </summary>
        private void OnMessageUpdated(SecureMessagesRepository.ThreadsUpdatedMessage on) {
            var unreadMessages = _repository.Threads;

            var unread = new List<ThreadViewModel>();
            var read = new List<ThreadViewModel>();

            foreach (var thread in unreadMessages)
            {
                if (thread.ContainsUnread)
                {
                    unread.Add(thread);
                }
                else
                {
                    read.Add(thread);
                }
            }

            var oldSection = new SectionViewModel<ThreadViewModel>(read, StringServices.LocalizedString("Old_Messages"));
            var newSection = new SectionViewModel<ThreadViewModel>(unread, StringServices.LocalizedString("New_Messages"));

            // The collection is cleared and refilled in place rather than replaced, so existing
            // bindings to Sections stay attached to the same instance.
            Sections.Clear();

            // Empty sections are left out and "new" is always added before "old". When there are
            // no threads at all, Sections stays empty and the no-messages texts below are shown
            // instead.
            if (newSection.Items.Count() > 0)
            {
                Sections.Add(newSection);
            }

            if (oldSection.Items.Count() > 0)
            {
                Sections.Add(oldSection);
            }

            RaisePropertyChanged(() => Sections);

            if ((Sections.Count == 0))
            {
                NoMessagesTitle = StringServices.LocalizedString("NoMessagesTitle");
                NoMessagesSubtitle = StringServices.LocalizedString("NoMessagesMessage");
            }
            else
            {
                NoMessagesTitle = string.Empty;
                NoMessagesSubtitle = string.Empty;
            }

            // MessageUpdateDone fires only after Sections and the no-messages texts are both set.
            OnMessageUpdateDone();
        }

        /// <summary>
        /// IsLoading is set and cleared around a synchronous call, so it only covers the time
        /// RequestDeleteThread takes to return.
        /// </summary>
        public void RequestDeleteThread(ThreadViewModel vm)
        {
            IsLoading = true;

            _repository.RequestDeleteThread(vm);

            IsLoading = false;
        }

        public void PerformThreadDeletion()
        {
            // The deletion task is started without being awaited, so this method returns before
            // the repository has finished deleting.
            _repository.PerformThreadDeletion().RunConcurrent();
        }

        public void UndoDeleteThread()
        {
            _repository.UndoDeleteThread();
        }

        #endregion
    }
}
