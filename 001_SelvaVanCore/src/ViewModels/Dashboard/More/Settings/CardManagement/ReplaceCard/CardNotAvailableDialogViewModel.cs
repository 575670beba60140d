/*
 * Shows a dialog with a localized title, an optional description passed through Init, and one
 * visible OK action. Pressing OK closes the dialog first, then runs the base dialog action.
 */
using System;
using System.Threading.Tasks;
using SelvaVan.Core.Services;
using SelvaVan.Core.ViewModels.Dashboard.Settings.CardManagement;
using SelvaVan.Core.ViewModels.Dialogs;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels.Dashboard.More.Settings.CardManagement.ReplaceCard
{
    public class CardNotAvailableDialogViewModel : DialogViewModel
    {
        #region Constructors
        public CardNotAvailableDialogViewModel()
        {
            AlertTitle = StringServices.LocalizedString("CardNotAvailableDialogViewModel_AlertTitle");

            Title = AlertTitle;

            ActionCommand.Hidden = false;
            ActionCommand.Title = StringServices.LocalizedString("OKText");
        }
        #endregion

        public void Init(ObjectParameter<string> description)
        {
            // Description is set only when both the parameter and its string are present,
            // otherwise it keeps its previous value.
            if (description != null && description.Object != null)
            {
                Description = description.Object;
            }
        }

        #region Command Logic
        public override async Task DoAction()
        {
            // The dialog closes before the base action runs, so that action runs after navigation
            // away from this dialog.
            await _navigationService.Close(this);
            await MyBase();
        }

        /// <summary>
        /// Only forwards to the base DoAction.
        /// </summary>
        private async Task MyBase()
        {
           await base.DoAction();
        }
        #endregion
    }
}
