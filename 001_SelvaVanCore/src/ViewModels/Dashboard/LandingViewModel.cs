/*
 * Abstract view model for a dashboard tab's landing screen, holding a header, subheader, image,
 * one primary async command and a list of further commands, each stored through SetProperty.
 * PrepareForError switches these to a no-internet state whose primary command runs a reload
 * delegate from the caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using SelvaVan.Core.Services;

namespace SelvaVan.Core.ViewModels.Dashboard
{
    public abstract class LandingViewModel : DashboardTabViewModel
    {
        private string _header;

        public string Header
        {
            get { return _header; }
            set { SetProperty(ref _header, value); }
        }

        private string _subHeader;

        public string SubHeader
        {
            get { return _subHeader; }
            set { SetProperty(ref _subHeader, value); }
        }

        /// <summary>
        /// Starts as AsyncUserCommand.Default instead of null, so the property has a value before
        /// anything assigns one.
        /// </summary>
        private AsyncUserCommand _primaryUserCommand = AsyncUserCommand.Default;

        public AsyncUserCommand PrimaryUserCommand
        {
            get { return _primaryUserCommand; }
            set { SetProperty(ref _primaryUserCommand, value); }
        }

        private ObservableCollection<UserCommand> _userCommands = new ObservableCollection<UserCommand>();

        public ObservableCollection<UserCommand> UserCommands
        {
            get { return _userCommands; }
            set { SetProperty(ref _userCommands, value); }
        }

        private Image _image;

        public Image Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }

        /// <summary>
        /// Overwrites header, subheader, image and primary command, but leaves UserCommands
        /// untouched.
        /// </summary>
        public void PrepareForError(Func<Task> reloadCommand)
        {
            Header = StringServices.LocalizedString("NoInternet");
            SubHeader = StringServices.LocalizedString("NoInternetMsg");
            Image = Images.NoInternet;

            // Each call replaces the previous primary command with a new one that wraps the
            // caller's delegate and uses the localized Reload label.
            PrimaryUserCommand = new AsyncUserCommand(reloadCommand, StringServices.LocalizedString("Reload"));
        }
    }
}
