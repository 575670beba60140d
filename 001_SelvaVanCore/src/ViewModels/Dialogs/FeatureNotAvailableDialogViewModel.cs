/*
 * Shows a localized "feature not available" alert with an action button. The constructor sets
 * default texts, and Prepare, which MvvmCross navigation calls with the parameters object,
 * replaces the title and description only with non-empty values. The button closes the dialog and
 * then runs the base action.
 */
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dialogs
{
    public class FeatureNotAvailableDialogParameters
    {
        public FeatureNotAvailableDialogParameters(string title, string message)
        {
            Title = title;
            Message = message;
        }

        public string Title;
        public string Message;
    }

    public class FeatureNotAvailableDialogViewModel : DialogViewModel, IMvxViewModel<FeatureNotAvailableDialogParameters>
    {
        public FeatureNotAvailableDialogViewModel()
        {
            AlertTitle = "FeatureNotAvailableTitle".LocalizedString();
            ActionCommand.Title = "IUnderstand".LocalizedString();
            ActionCommand.Hidden = false;
            AlertImage = Image.Alert;
            var description = string.Format("FeatureNotAvailableDescription");
            Description = description.LocalizedString();
            // Title is copied once here, so a title passed to Prepare later changes AlertTitle but
            // leaves Title on the default text.
            Title = AlertTitle;
        }

        public void Prepare(FeatureNotAvailableDialogParameters parameter)
        {
            // A null parameter object, or empty strings inside it, keeps the constructor defaults.
            if (parameter != null)
            {
                if (!string.IsNullOrEmpty(parameter.Title))
                {
                    AlertTitle = parameter.Title;
                }
                if (!string.IsNullOrEmpty (parameter.Message))
                {
                    Description = parameter.Message;
                }
            }

        }

        public override async Task DoAction()
        {
            await _navigationService.Close(this);
            await base.DoAction();
        }
    }
}
