/*
 * Runs the security-question step of login: it fetches a question from the login service, takes a
 * typed or chosen answer and posts it back with the stored question id. Initialize loads the first
 * question; the skip command fetches a new one and the next command submits the answer. Skips and
 * wrong answers share one counter, and the skip button is hidden once that counter reaches
 * AnswerAttempts. A valid answer raises the session to Authenticated before HandleSuccess, which
 * subclasses override. A lockout message code in any response opens the locked-out screen.
 */
using SelvaVan.Core.Constants;
using SelvaVan.Core.Models.API.AnswerChallengeQuestion;
using SelvaVan.Core.Models.API.ChallengeQuestion;
using SelvaVan.Core.Models.API.ValidateSecureId;
using SelvaVan.Core.Services;
using SelvaVan.Core.Services.API.Login;
using SelvaVan.Core.Utilities;
using SelvaVan.Core.ViewModels.Table;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace SelvaVan.Core.ViewModels.Login
{
    [Analytics("Security Question", "Login")]
    public class BaseChallengeQuestionViewModel : LoadableViewModel, IChallengeQuestionViewModel
    {
        /// <summary>
        /// Limit shared by skips and wrong answers. For example, with the first question loaded,
        /// two skips and one wrong answer make 3 and hide the skip button.
        /// </summary>
        public const int AnswerAttempts = 3;

        protected readonly IFingerprintService _fingerprintService;
        protected readonly ISecureStorageService _secureStorage;
        protected readonly ILoginService _loginService;
        protected readonly ISessionRepository _sessionRepo;
        protected readonly IAlertService _alertService;
        /// <summary>
        /// Id of the question on screen, sent back with the answer so the server can match them.
        /// </summary>
        protected int _questionId;
        /// <summary>
        /// Counts only successful skips and rejected answers; the first load in Initialize is not
        /// counted.
        /// </summary>
        protected int _answersTried;
        protected ESignInfo _eSignInfo;

        protected AsyncUserCommand _CancelCommand;
        public MvxAsyncCommand CancelCommand { get; private set; }

        public BaseChallengeQuestionViewModel(
            IFingerprintService fingerprintService,
            ISecureStorageService secureStorage,
            ILoginService loginService,
            ISessionRepository sessionRepo,
            IAlertService alertService)
        {
            _fingerprintService = fingerprintService;
            CancelCommand = new MvxAsyncCommand(async () => await _navigationService.Close(this));
            _loginService = loginService;
            _secureStorage = secureStorage;
            _sessionRepo = sessionRepo;
            _alertService = alertService;
            // The user is treated as not authenticated until DoNextCommand gets a valid answer.
            _sessionRepo.CurrentAccessLevel = AccessLevel.NoLongerAuthenticated;

            // Both commands must exist before UserAnswer is first set, because its setter writes
            // to NextUserCommand.Enabled.
            DifferentQuestionUserCommand = new AsyncUserCommand(
                DoDifferentQuestionCommand,
                StringServices.LocalizedString(StringConstants.SecurityQuestionSkip),
                true, false
                );
   
            NextUserCommand = new AsyncUserCommand(
                DoNextCommand,
                StringServices.LocalizedString(StringConstants.ChallengeQuestion_NextButton),
                false, false
                );
        }

        AsyncUserCommand _DifferentQuestionUserCommand;
        public AsyncUserCommand DifferentQuestionUserCommand
        {
            get { return _DifferentQuestionUserCommand; }
            set { SetProperty(ref _DifferentQuestionUserCommand, value); }
        }

        public async override Task Initialize()
        {
            await base.Initialize();
            // The first question is fetched here and does not count toward AnswerAttempts.
            await FetchChallengeQuestions();
        }

        private async Task DoDifferentQuestionCommand()
        {
            // A failed fetch does not use up an attempt.
            if (await FetchChallengeQuestions())
            {
                _answersTried++;
            }
            // The check runs even after a failed fetch, but only a count of exactly AnswerAttempts
            // hides the button.
            if (_answersTried == AnswerAttempts)
            {
                DifferentQuestionUserCommand.Hidden = true;
            }
        }

        private async Task<bool> FetchChallengeQuestions()
        {
            // Clearing the answer also disables Next through the UserAnswer setter.
            UserAnswer = string.Empty;

            // Blocks a second skip while this request is running; it is enabled again whatever the
            // result.
            DifferentQuestionUserCommand.Enabled = false;

            var questionResult = await Load.Get()
                .WithOptions(new Load.ProxyOptions(false, this))
                .Call(_loginService.ChallengeQuestion);

            DifferentQuestionUserCommand.Enabled = true;

            if (questionResult.IsSuccess)
            {
                _questionId = questionResult.Value.QuestionId;
                Question = questionResult.Value.Question;
                MultipleChoice = !questionResult.Value.IsCustomAnswer;

                // If the new question has no choices, the previous Answers list is kept.
                if (questionResult.Value.Answers?.Count > 0)
                {
                    Answers = questionResult.Value.Answers.Select(hl => new CellViewModel(hl)).ToList();
                }

                return true;
            }

            // Checked only after a failed call. The first message is stored in a static field so
            // the locked-out screen can show it.
            if (questionResult.Value != null && questionResult.Value.ContainsOneOrMoreMessageCodes(MessageCodes.AccountLockoutCodes))
            {
                LockedOutAuthCodeViewModel.lockoutMessage = questionResult.Value.Messages.First().Message;
                ChangePresentation(new LockedOutAuthCodePresentationHint());
            }
            else if (questionResult.IsError)
            {
                _alertService.Alert(StringServices.LocalizedString(StringConstants.Login_Cannot_Complete), questionResult.ErrorMessage, false);
            }

            return false;
        }

        protected virtual async Task DoNextCommand()
        {
            // Both buttons are disabled so the answer cannot be sent twice or the question changed
            // while the post runs.
            NextUserCommand.Enabled = false;
            DifferentQuestionUserCommand.Enabled = false;
            var result = await Load.Post(new Request { QuestionId = _questionId, Answer = UserAnswer })
                .WithOptions(new Load.ProxyOptions(false, this))
                .Call(_loginService.AnswerChallengeQuestion);
            NextUserCommand.Enabled = true;
            DifferentQuestionUserCommand.Enabled = true;
            // A successful call can still reject the answer, so IsValidAnswer is checked as well.
            if (result.IsSuccess
                && result.Value.AnswerSecurityQuestionInfo.IsValidAnswer)
            {
                _eSignInfo = result.Value.AnswerSecurityQuestionInfo.ESign;
                IsLoading = true;
                // Access is raised before HandleSuccess runs, so overrides see an authenticated
                // session.
                _sessionRepo.CurrentAccessLevel = AccessLevel.Authenticated;
                await HandleSuccess();
                IsLoading = false;
            }
            else
            {
                if (result.Value != null && result.Value.ContainsOneOrMoreMessageCodes(MessageCodes.AccountLockoutCodes))
                {
                    LockedOutAuthCodeViewModel.lockoutMessage = result.Value.Messages.First().Message;
                    ChangePresentation(new LockedOutAuthCodePresentationHint());
                }
                else
                {
                    // Clears the choice and the text; setting the answer to null also disables
                    // Next until a new answer is given.
                    ClearSelected();
                    UserAnswer = null;
                    _answersTried++;
                    if (_answersTried == AnswerAttempts)
                    {
                        DifferentQuestionUserCommand.Hidden = true;
                    }
                    _alertService.Alert(StringServices.LocalizedString(StringConstants.Login_Invalid_Answer), result.ErrorMessage, false);
                }
            }
        }

        /// <summary>
        /// By default nothing happens after a valid answer; subclasses add the next step.
        /// </summary>
        protected virtual Task HandleSuccess()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The alert is registered to show when the view resumes, not right away, and the session
        /// is marked as no longer authenticated.
        /// </summary>
        protected virtual Task HandleFailure(string errorMessage)
        {
            RegisterOnResumeAction(() => _alertService.Alert(StringServices.LocalizedString(StringConstants.Login_Cannot_Complete), errorMessage, false));
            _sessionRepo.CurrentAccessLevel = AccessLevel.NoLongerAuthenticated;
            return Task.FromResult(true);
        }

        string _Question;
        public string Question
        {
            get { return _Question; }
            set { SetProperty(ref _Question, value); }
        }

        bool _MultipleChoice;
        public bool MultipleChoice
        {
            get { return _MultipleChoice; }
            // The change is raised again even when SetProperty found the value unchanged.
            set { SetProperty(ref _MultipleChoice, value); RaisePropertyChanged(() => MultipleChoice); }
        }

        IList<CellViewModel> _Answers;
        public IList<CellViewModel> Answers
        {
            get { return _Answers; }
            set { SetProperty(ref _Answers, value); }
        }

        string _UserAnswer;
        public string UserAnswer
        {
            get { return _UserAnswer; }
            set
            {
                SetProperty(ref _UserAnswer, value);
                // Next stays disabled while the answer is null, empty or only whitespace.
                NextUserCommand.Enabled = !string.IsNullOrWhiteSpace(value);
            }
        }

        UserCommand _NextUserCommand;
        public UserCommand NextUserCommand
        {
            get { return _NextUserCommand; }
            set { SetProperty(ref _NextUserCommand, value); }
        }

        /// <summary>
        /// Wraps one answer choice as a selectable list row.
        /// </summary>
        public class CellViewModel : RowViewModel
        {
            public CellViewModel(string answer) : base(true)
            {
                Answer = answer;
            }

            string _Answer;
            public string Answer
            {
                get { return _Answer; }
                set { SetProperty(ref _Answer, value); }
            }
        }

        public ICommand AnswerSelectedCommand
        {
            get
            {
                // A new command is built on every read; it forwards the tapped row to
                // SelectedAnswer.
                return new MvxCommand<CellViewModel>(x => SelectedAnswer(x));
            }
        }

        /// <summary>
        /// Copies the row's text into UserAnswer and marks only this row as selected, so one choice
        /// shows at a time.
        /// </summary>
        void SelectedAnswer(CellViewModel vm)
        {
            UserAnswer = vm.Answer;
            ClearSelected();
            vm.Selected = true;
            // Keeps Next enabled even if the chosen text is blank, which the setter alone would
            // not do.
            NextUserCommand.Enabled = true;
        }

        protected void ClearSelected()
        {
            // Answers stays null until a question with choices has loaded.
            if(Answers == null)
            {
                return;
            }
            foreach(var answer in Answers)
            {
                answer.Selected = false;
            }
        }
    }
}
