/*
 * Shows one help question with its answer and offers a command that opens the message category
 * picker to contact support. Prepare copies the question text, answer text and section name from
 * the navigation parameters, with Section becoming Title. MvvmCross calls Prepare before
 * Initialize, so Title is already set when Initialize builds the command and reports the screen to
 * analytics.
 */
using System;
using System.Threading.Tasks;
using Conditions;
using MvvmCross.Core.ViewModels;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.MessageCenter.Compose;

namespace SelvaVan.Core.ViewModels.Help
{
    public class HelpDetailViewModel : BaseViewModel, IMvxViewModel<HelpDetailParameters>
    {
		private string question;
		public string Question
		{
			get { return question; }
			set { SetProperty(ref question, value); }
		}

		private string answer;
		public string Answer
		{
			get { return answer; }
			set { SetProperty(ref answer, value); }
		}

        public AsyncUserCommand SendSupportMessageCommand
        {
            get { return sendSupportMessageCommand; }
            set { SetProperty(ref sendSupportMessageCommand, value); }
        }
        /// <summary>
        /// A placeholder command, so bindings have a value before Initialize replaces it.
        /// </summary>
        private AsyncUserCommand sendSupportMessageCommand = AsyncUserCommand.Default;

        public override void Resume()
        {
            base.Resume();
            // Reports the same screen name as Initialize, so each return to this screen is counted
            // again.
            _analyticsService.SendScreenName("Help | " + Title, typeof(HelpDetailViewModel).Name);
        }

		public async Task DoSupportMessage()
		{
            await _navigationService.Navigate<MessageCategorySelectionViewModel>();
        }

        public void Prepare(HelpDetailParameters parameter)
        {
			// A null parameter leaves Question, Answer and Title at their previous values.
			if (parameter == null)
				return;

            Question = parameter.Question.q;
            Answer = parameter.Question.a;
            Title = parameter.Section;
        }

		public async override Task Initialize()
		{
			await base.Initialize();

            SendSupportMessageCommand = new AsyncUserCommand(DoSupportMessage, "Help_SpeakToSomeone".LocalizedString(), true);
            _analyticsService.SendScreenName($"Help | {Title}", typeof(HelpDetailViewModel).Name);
		}
	}
}
