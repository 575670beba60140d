using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.Activate
{
    /// <summary>
    /// Carries the text shown as the dialog's subheader; it is passed in through Prepare.
    /// </summary>
    public class ActivateIncorrectAnswerParameters
    {
        public string Message;

        public ActivateIncorrectAnswerParameters(string message)
        {
            this.Message = message;
        }
    }

    /// <summary>
    /// This is the Alert View Model for letting user know that they supplied incorrect 
    /// security question in the activation card flow.
    /// </summary>
    [Analytics("Activate - Incorrect Answer", "Error")]
    public class ActivateIncorrectAnswerViewModel : DialogViewModel, IMvxViewModel<ActivateIncorrectAnswerParameters>
    {
        private string _subheader;

        /// <summary>
        /// The subheader message to be displayed.
        /// </summary>
        public string Subheader
        {
            get { return _subheader; }
            set { SetProperty(ref _subheader, value); }
        }

        /// <summary>
        /// The title and button label are fixed at construction; only the subheader changes per
        /// use.
        /// </summary>
        public ActivateIncorrectAnswerViewModel() : base()
        {
            AlertTitle = StringServices.LocalizedString("CompleteActivationSecurityQuestion_FailureMessageTitle");
            ActionCommand.Title = StringServices.LocalizedString("DialogButton_Ok");
        }

        /// <summary>
        /// Runs before the dialog is shown; a null parameter would throw here, and a null Message
        /// leaves the subheader empty.
        /// </summary>
        public void Prepare(ActivateIncorrectAnswerParameters parameter)
        {
            Subheader = parameter.Message;
        }

        /// <summary>
        /// The action to execute when the action button is pressed.
        /// </summary>
        /// <returns>A completed task.</returns>
        public override async Task DoAction()
        {
            // The base action runs first and the modal closes only after it completes, so whatever
            // the base does happens while the dialog is still open.
            await base.DoAction();
            await Close();
        }
    }
}
