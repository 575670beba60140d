/*
 * Wraps an MvvmCross command with bindable title, enabled, hidden and selected flags, so a view
 * can bind one object per button. Synchronous actions become MvxCommand and Func<Task> actions
 * become MvxAsyncCommand. The image variants add a bindable Image. Each property change goes
 * through SetProperty.
 */
using System;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;

namespace SelvaVan.Core.ViewModels
{
    public class UserCommand : MvxNotifyPropertyChanged
    {
        private string _title;

        private ICommand _action;

        private bool _enabled;

        private bool _hidden;

        private bool _selected;

        public UserCommand(Action action, string title = null, bool enabled = true, bool hidden = false) : this(new MvxCommand(action), title, enabled, hidden)
        {
        }

        /// <summary>
        /// The public constructors wrap their delegate and then funnel through this protected one.
        /// </summary>
        protected UserCommand(ICommand command, string title, bool enabled, bool hidden)
        {
            Title = title;

            Action = command;

            Hidden = hidden;

            Enabled = enabled;
        }

        public string Title { get { return _title; } set { SetProperty(ref _title, value); } }

        public ICommand Action
        {
            get { return _action; }
            set { SetProperty(ref _action, value); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }

        public bool Hidden
        {
            get { return _hidden; }
            set { SetProperty(ref _hidden, value); }
        }

        public bool Selected
        {
            get { return _selected; }
            set { SetProperty(ref _selected, value); }
        }

        /// <summary>
        /// Placeholder with no command or title that is disabled and hidden, so a bound button
        /// stays invisible until a real command is assigned. Each access builds a new instance.
        /// </summary>
        public static UserCommand Default => new UserCommand((ICommand)null, null, false, true);
    }

    public class AsyncUserCommand : UserCommand
    {
        public AsyncUserCommand(Func<Task> action, string title = null, bool enabled = true, bool hidden = false) : base(new MvxAsyncCommand(action), title, enabled, hidden)
        {
        }

        /// <summary>
        /// Async counterpart of the placeholder, also disabled and hidden; its delegate returns
        /// null.
        /// </summary>
        public static new AsyncUserCommand Default => new AsyncUserCommand(() => null, null, false, true);
    }

    public class ImageUserCommand : UserCommand
    {
        private Image _image;

        public ImageUserCommand(Action action, Image image = Image.Payee, string title = null, bool enabled = true, bool hidden = false) : base(action, title, enabled, hidden)
        {
            Image = image;
        }

        public Image Image { get { return _image; } set { SetProperty(ref _image, value); } }
    }

    /// <summary>
    /// Derives from UserCommand directly rather than ImageUserCommand, passing an MvxAsyncCommand
    /// to the protected constructor.
    /// </summary>
    public class ImageAsyncUserCommand : UserCommand
    {
        private Image _image;

        public ImageAsyncUserCommand(Func<Task> action, Image image = Image.Payee, string title = null, bool enabled = true, bool hidden = false) : base(new MvxAsyncCommand(action), title, enabled, hidden)
        {
            Image = image;
        }

        public Image Image { get { return _image; } set { SetProperty(ref _image, value); } }
    }
}
