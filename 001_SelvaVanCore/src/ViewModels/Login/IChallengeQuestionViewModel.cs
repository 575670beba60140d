/*
 * Describes a challenge-question screen: the question text, whether answers come from a fixed
 * list, the answer cells and the typed answer, plus commands to go on, swap the question or
 * cancel.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Login
{
    public interface IChallengeQuestionViewModel
    {
        AsyncUserCommand DifferentQuestionUserCommand { get; }
        UserCommand NextUserCommand { get; }
        MvxAsyncCommand CancelCommand { get; }

        string Question { get; }
        bool MultipleChoice { get; }
        IList<BaseChallengeQuestionViewModel.CellViewModel> Answers { get; }
        string UserAnswer { get; }
        ICommand AnswerSelectedCommand { get; }
    }
}
