/*
 * Base for alert dialogs. It exposes a title, description, image and commands, and the setters
 * that use SetProperty raise change notifications for binding. By default the action does nothing
 * and dismiss closes the dialog through the shared navigation service. Subclasses override
 * DoAction or DismissViewModel, or replace ActionCommand.
 */
using System.Threading.Tasks;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class DialogViewModel
        :BaseViewModel
    {
        private string alertTitle;
        private string description;
        private Image alertImage;
        private UserCommand action;
        private UserCommand dismiss;
        private UserCommand close;

        public string AlertTitle
        {
            get { return alertTitle; }
            set { SetProperty(ref alertTitle, value); }
        }

        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value); }
        }

        public Image AlertImage
        {
            get { return alertImage; }
            set { SetProperty(ref alertImage, value); }
        }

        public UserCommand ActionCommand
        {
            get { return action; }
            set { SetProperty(ref action, value); }
        }

        /// <summary>
        /// This is set only in the constructor and raises no change notification.
        /// </summary>
        public AsyncUserCommand DismissCommand { get; private set; }

        public UserCommand CloseCommand
        {
            get { return close; }
            set { SetProperty(ref close, value); }
        }

        public DialogViewModel()
        {
            action = UserCommand.Default;
            dismiss = UserCommand.Default;
            // The property is typed UserCommand, so it accepts this AsyncUserCommand, which calls
            // the overridable DoAction.
            ActionCommand = new AsyncUserCommand(DoAction);
            DismissCommand = new AsyncUserCommand(DismissViewModel);
        }

        public virtual Task DoAction()
        {
            // It returns an already completed task, so the default action ends at once.
            return Task.FromResult(true);
        }

        public virtual async Task DismissViewModel()
        {
            await BaseViewModel._navigationService.Close(this);
        }
    }
}
